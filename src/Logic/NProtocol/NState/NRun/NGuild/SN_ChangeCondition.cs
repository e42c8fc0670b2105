/*
 * Applies a guild join-condition change pushed by the server. Whether the guild reform content is
 * enabled selects the payload layout: a join type plus level, or a joinable flag plus level. Each
 * stored value is compared with the incoming one, and a condition-changed event fires before the
 * guild field is overwritten. A single packet can therefore raise up to two events, one for
 * joinability and one for level.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class SN_ChangeCondition : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.SN_ChangeCondition; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag = true;

            System.Boolean isJoinable = false;
            System.Int32 joinType = 0;
            System.Int32 joinLevel;
            // The version check is evaluated once, so parsing and comparison always use the same
            // layout.
            System.Boolean reformVersion = Logic.NConfig.NContents.Static.Instance.Container.IsEnableVersion(Logic.NConfig.NContents.Container.EType.GuildReform);

            //길드 가입 조건 변경
            if (reformVersion)
            {
                parseFlag = reader.Read(out joinType);
                parseFlag = reader.Read(out joinLevel);
            }
            else
            {
                parseFlag = reader.Read(out isJoinable);
                parseFlag = reader.Read(out joinLevel);
            }

            Swift.Infra.Trace.Assert(true == parseFlag);

            //길드 객체를 들어서 조정하자...
            Logic.NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;

            //알림이 올 플래그
            Logic.NEvent.GuildConditionType conditionEventType = Logic.NEvent.GuildConditionType.None;

            if (reformVersion)
            {
                if (guild.guildJoinType != joinType)
                {
                    conditionEventType = Logic.NEvent.GuildConditionType.Joinable_FALSE;
                    // Join type 1 maps to Joinable_TRUE, 2 to Joinable_Restrict, and any other
                    // value to Joinable_FALSE. For example, a change from 1 to 0 raises
                    // Joinable_FALSE.
                    if (joinType == 1)
                    {
                        conditionEventType = Logic.NEvent.GuildConditionType.Joinable_TRUE;
                    }
                    else if (joinType == 2)
                    {
                        conditionEventType = Logic.NEvent.GuildConditionType.Joinable_Restrict;
                    }
                    Logic.NEvent.Static.GameGuild.OnChangeCondition(conditionEventType);
                }
                guild.guildJoinType = joinType;
            }
            else
            {
                if (guild.guildJoinable != isJoinable)
                {
                    conditionEventType = Logic.NEvent.GuildConditionType.Joinable_FALSE;
                    if (isJoinable == true)
                    {
                        conditionEventType = Logic.NEvent.GuildConditionType.Joinable_TRUE;
                    }
                    Logic.NEvent.Static.GameGuild.OnChangeCondition(conditionEventType);
                }
                guild.guildJoinable = isJoinable;
            }


            // isJoinable is assigned only on the non-reform path. Under reform it stays false and
            // a level change raises no event. In the old layout a level change raises JoinLevel
            // only while the guild is joinable.
            if (guild.guildJoinLevel != joinLevel && isJoinable == true)
            {
                conditionEventType = Logic.NEvent.GuildConditionType.JoinLevel;
                Logic.NEvent.Static.GameGuild.OnChangeCondition(conditionEventType);
            }
            // The level is stored whether or not an event fired, so the next packet compares
            // against the latest value.
            guild.guildJoinLevel = joinLevel;
        }
    }
}
