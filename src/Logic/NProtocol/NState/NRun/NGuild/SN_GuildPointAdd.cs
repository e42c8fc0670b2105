/*
 * Applies a guild point and level update. It reads the level index, point total, level and member
 * capacity. If the player has a guild, it stores the points, resolves the level index through the
 * guild level table, stores the capacity and raises the level-changed event.
 */
namespace Logic.NProtocol.NState.NRun.NGuild 
{
    class SN_GuildPointAdd : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.SN_GuildPointAdd; } }
        
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag = true;
            parseFlag &= reader.Read(out System.Int32 levelIndex);
            parseFlag &= reader.Read(out System.Int32 guildPoint);
            parseFlag &= reader.Read(out System.Int32 guildLv);
            parseFlag &= reader.Read(out System.Int32 guilderMaxCount);

            Logic.NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;
            // Without a guild the handler returns after parsing, so no event fires.
            if (null == guild) { return; }

            guild.guildPoint = guildPoint;
            guild.guildLevel = Logic.NTable.NFlyweight.NGuild.Level.Static.Instance.Container.SearchIndex(levelIndex);

            // A level index the table cannot resolve leaves guildLevel null and only writes a
            // trace line with the packet code. Processing continues.
            if(guild.guildLevel == null)
            {
                Swift.Infra.Trace.WriteLine(" guildNull : " + Code);
            }
			
			//길드원수 정보 수정.
            guild.guilderMaxCount = guilderMaxCount;

            Logic.NEvent.Static.GameGuild.OnChangeGuildLevel();
        }
    }
}
