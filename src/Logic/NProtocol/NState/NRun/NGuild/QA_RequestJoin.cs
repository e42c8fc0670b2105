/*
 * After a successful ack, reads the guild number the player asked to join and stores it as the
 * pending joining guild on the user's guild property. It then raises the request-join event so
 * views can show the pending request.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class QA_RequestJoin : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.QA_RequestJoin; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag;

            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success) { return; }

                parseFlag = reader.Read(out System.UInt64 guildNo);
                Swift.Infra.Trace.Assert(true == parseFlag);

                Logic.Static.Entity.User.Property.Guilder.JoiningGuildNo = guildNo;

                Logic.NEvent.Static.GameGuild.OnRequestJoin();
            }
        }
    }
}
