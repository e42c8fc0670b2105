/*
 * Handles the answer to a party experience type request. A failed ack returns at once; otherwise
 * the party experience flag is read and that read is checked with an assert.
 */
namespace Logic.NProtocol.NState.NRun.NParty
{
    class QA_PartyExpType : IPacket
    {
        #region Constructors
        public QA_PartyExpType() { }

        public uint Code { get { return NCode.Game.Party.QA_PartyExpType; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            const bool depend_true = true; bool ret;

            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success) return;

                bool partyExp;
                ret = reader.Read(out partyExp);
                Swift.Infra.Trace.Assert(depend_true == ret);
            }
        }
        #endregion
    }
}
