namespace Logic.NProtocol.NState.NRun.NParty
{
    /// <summary>
    /// The party has been disbanded.
    /// </summary>
    class SN_Final : IPacket
    {
        #region Constructors
        public SN_Final() { }

        public uint Code { get { return (uint)ECode.eNOTICE_FINAL; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success) return;

                // Nothing to tear down if the player has no party; the event is not raised either.
                if (Static.Entity.User.Property.Player.Party == null) return;

                Static.Entity.User.Property.Player.Party.Leader = null;
                Static.Entity.User.Property.Player.Party.UserTree.Clear();
                Static.Entity.User.Property.Player.Party = null;

                NEvent.Static.GameParty.OnFinal();
            }
        }
        #endregion
    }
}
