/*
 * Updates an attendance record's reward flag. It reads a key and the flag, finds the record in the
 * guild's attendance tree by that key and sets the flag. When the reward was taken by the local
 * player's character, it shows a system message. The attendance-reward event fires whether or not
 * the record was found.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class SN_GetGuildAttendanceReward : IPacket
    {
        public uint Code { get { return 268634820; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag = true;
            parseFlag = reader.Read(out System.UInt64 guildNo);
            parseFlag = reader.Read(out bool isGetReward);

            Swift.Infra.Trace.Assert(true == parseFlag);

            var guild = Logic.Static.Entity.User.Property.Guilder.Guild;

            var attendacneGuilder = default(Logic.NFeature.Guild.AttendacneGuilder);
            guild.AttendacneGuilderTree.TryGetValue(guildNo, out attendacneGuilder);

            if (attendacneGuilder != null)
            {
                attendacneGuilder.isGetReward = isGetReward;
                if (isGetReward && attendacneGuilder.charNo == Logic.Static.Entity.User.Property.Player.CharNo)
                {
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("GuildAttendance_GetReward");
                }
            }

            Logic.NEvent.Static.GameGuild.OnGetAttendanceReward();
        }
    }
}
