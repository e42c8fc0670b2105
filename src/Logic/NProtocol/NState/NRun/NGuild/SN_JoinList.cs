/*
 * After a successful ack, reads a flag that chooses the payload layout and runs a leader
 * connection check. When the flag is set, it reads the join-request tree into the current guild
 * and raises the read-join event.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class SN_JoinList : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.SN_JoinList; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag = true;

            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success) { return; }

                parseFlag &= reader.Read(out System.Boolean reformVersion);

                Swift.Infra.Trace.Assert(true == parseFlag);

                //부길마 구분이 이쪽이 데이터가 다르다..
                NGameProcess.NField.NFunction.Guild.ChecNotConnectLeader();

                //리폼7.0 이전 버전..이면
                if (false == reformVersion)
                {
                    // With the flag false, the rest of the packet stays unread and no event fires,
                    // but the leader check has already run.
                    return;
                }

                var guild = Logic.Static.Entity.User.Property.Guilder.Guild;
                guild.DeserializeJoinTree(reader);

                Logic.NEvent.Static.GameGuild.OnReadJoin();
            }
        }
    }
}
