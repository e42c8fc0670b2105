/*
 * Adds a member to the current guild. It reads the character number, member level, grade code and
 * the join, offline and change times, then builds a Guilder from them. It inserts the Guilder into
 * the guilder tree, schedules a re-sort and raises the insert event.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class SN_Insert : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.SN_Insert; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag = true;

            parseFlag = reader.Read(out System.UInt64 _charNo);
            parseFlag = reader.Read(out System.Int32 _guilderLevel);
            parseFlag = reader.Read(out System.Int32 _grade);
            parseFlag = reader.Read(out System.DateTime _joinDate);
            parseFlag = reader.Read(out System.DateTime _offlineDate);
            parseFlag = reader.Read(out System.DateTime _changeDate);

            Swift.Infra.Trace.Assert(true == parseFlag);

            //동일 트리에 이미 존재하는 캐릭터인경우 인서트 하지 않습니다..
            if (Logic.Static.Entity.User.Property.Guilder.Guild.GuilderTree.ContainsKey(_charNo)) { return; }

            // Reaching here means the number was not yet in the tree, so the Add below cannot meet
            // a duplicate key. A duplicate returns above without an event.
            Logic.NFeature.Guild.Guilder _guilder = new Logic.NFeature.Guild.Guilder(_charNo, _guilderLevel, _grade, _joinDate, _offlineDate, _changeDate);
            
            Logic.Static.Entity.User.Property.Guilder.Guild.GuilderTree.Add(_charNo, _guilder);

            Logic.Static.Entity.User.Property.Guilder.Guild.AddSortFrame();
            Logic.NEvent.Static.GameGuild.OnInsert(_guilder);
        }
    }
}
