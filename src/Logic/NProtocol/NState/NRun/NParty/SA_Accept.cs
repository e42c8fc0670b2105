/*
 * Handles the answer to a party accept. The away popup is closed when the ack fails, or when the
 * reply says the player is not the party leader. For a leader nothing happens.
 */
namespace Logic.NProtocol.NState.NRun.NParty
{
    class SA_Accept : IPacket
    {
        #region Constructors
        public SA_Accept() { }

        public uint Code { get { return NCode.Game.Party.SA_Accept; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            const bool depend_true = true; bool ret;

            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    // A failed accept closes the popup before returning, so it does not stay open.
                    Logic.NEvent.Static.GameParty.OnPartyAwayPopupClose();
                    return;
                }

                bool isPartyLeader;
                ret = reader.Read(out isPartyLeader);
                Swift.Infra.Trace.Assert(depend_true == ret);

                if (isPartyLeader) return;
                Logic.NEvent.Static.GameParty.OnPartyAwayPopupClose();
            }
        }
        #endregion
    }
}
