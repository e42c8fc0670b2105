/*
 * Transfers guild leadership. It reads the old and new leader's character numbers, sets the old
 * one to normal grade and the new one to leader, schedules a re-sort and raises the leader-changed
 * event with the new leader.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class SN_ChangeLeader : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.SN_ChangeLeader; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag = true;

            parseFlag = reader.Read(out System.UInt64 srcCharNo);
            parseFlag = reader.Read(out System.UInt64 dstCharNo);

            Swift.Infra.Trace.Assert(true == parseFlag);

            //길드 객체를 들어서 조정하자...
            Logic.NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;

            Logic.NFeature.Guild.Guilder _srcGuilder;
            guild.GuilderTree.TryGetValue(srcCharNo, out _srcGuilder);

            Logic.NFeature.Guild.Guilder _dstGuilder;
            guild.GuilderTree.TryGetValue(dstCharNo, out _dstGuilder);

            // The old leader is demoted before the new one is promoted. If both numbers name the
            // same member, the later assignment leaves that member as leader.
            _srcGuilder.grade = Logic.NFeature.Guild.Guilder.EGrade.normal;
            _dstGuilder.grade = Logic.NFeature.Guild.Guilder.EGrade.leader;

            guild.AddSortFrame();
            Logic.NEvent.Static.GameGuild.OnChangeLeader(_dstGuilder);
        }
    }
}
