/*
 * After a successful ack, reads the guild name from the invite reply and passes it to the invite
 * event. A failed ack returns before anything is read or raised.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class QA_RequestInvite : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.QA_RequestInvite; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag;

            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success) { return; }

                parseFlag = reader.Read(out System.String guildName);
                Swift.Infra.Trace.Assert(true == parseFlag);

                Logic.NEvent.Static.GameGuild.OnInvite(guildName);
            }
        }
    }
}
