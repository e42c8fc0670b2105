/*
 * Updates a guild member's level. It reads the character number and a level index, resolves the
 * index through the member's job level table and stores the resulting flyweight on the member's
 * view. It then schedules a re-sort and raises the level-changed event.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class SN_ChangeGuilderLevel : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.SN_ChangeGuilderLevel; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag = true;

            parseFlag = reader.Read(out System.UInt64 _charNo);
            parseFlag = reader.Read(out System.Int32 _guilderLevelIndex);
            Swift.Infra.Trace.Assert(true == parseFlag);

            Logic.NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;
            // Any lookup that misses (no guild, no guilder, no view, no level for the index)
            // returns silently. State is left unchanged and no event fires.
            if (null == guild) { return; }

            Logic.NFeature.Guild.Guilder _guilder = null;
            guild.GuilderTree.TryGetValue(_charNo, out _guilder);
            if (null == _guilder) { return; } if (null == _guilder.viewData) { return; }

            Logic.NTable.NFlyweight.NCharacter.JobLevel.BinaryFlyweight _level = null;
            _guilder.viewData.job.LevelTree.TryGetValue(_guilderLevelIndex, out _level);
            if (null == _level) { return; }

            _guilder.viewData.level = _level;
            guild.AddSortFrame();
            Logic.NEvent.Static.GameGuild.OnChangeGuilderLevel(_guilder);
        }
    }
}
