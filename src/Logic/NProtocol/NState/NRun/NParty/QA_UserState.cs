/*
 * Consumes the answer to a party user state request by wrapping the reader in an Ack. A failed ack
 * returns early, and no payload is read in either case.
 */
namespace Logic.NProtocol.NState.NRun.NParty
{
    class QA_UserState : IPacket
    {
        #region Constructors
        public QA_UserState() { }

        public uint Code { get { return NCode.Game.Party.QA_UserState; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success) return;
            }
        }
        #endregion
    }
}
