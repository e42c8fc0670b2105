/*
 * Handles the end of the party. After a successful ack, and only if the player still has a party,
 * it clears the leader and member tree, drops the party reference and raises the final event.
 */
namespace Logic.NProtocol.NState.NRun.NParty
{
    class SN_Final : IPacket
    {
        #region Constructors
        public SN_Final() { }

        public uint Code { get { return NCode.Game.Party.SN_Final; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success) return;

                // With no party the handler returns without the event, so a second notice after
                // the party is gone does nothing.
                if (Logic.Static.Entity.User.Property.Player.Party == null) return;

                Logic.Static.Entity.User.Property.Player.Party.Leader = null;
                Logic.Static.Entity.User.Property.Player.Party.UserTree.Clear();
                Logic.Static.Entity.User.Property.Player.Party = null;

                Logic.NEvent.Static.GameParty.OnFinal();
            }
        }
        #endregion
    }
}
