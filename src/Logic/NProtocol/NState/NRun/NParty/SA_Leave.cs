/*
 * Handles the answer to the player's own leave request. After a successful ack it clears the
 * party's leader and member tree, drops the player's party reference and raises the leave event.
 */
namespace Logic.NProtocol.NState.NRun.NParty
{
    class SA_Leave : IPacket
    {
        #region Constructors
        public SA_Leave() { }

        public uint Code { get { return NCode.Game.Party.SA_Leave; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success) return;

                // The leader and member tree are cleared on the party object before the reference
                // is dropped, so any other holder of that object sees it empty.
                Logic.Static.Entity.User.Property.Player.Party.Leader = null;
                Logic.Static.Entity.User.Property.Player.Party.UserTree.Clear();
                Logic.Static.Entity.User.Property.Player.Party = null;

                Logic.NEvent.Static.GameParty.OnLeave();
            }
        }
        #endregion
    }
}
