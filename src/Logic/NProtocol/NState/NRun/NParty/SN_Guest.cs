/*
 * Reads a new partner from the packet, adds it to the party member tree under its handle, and
 * raises the join event with that partner.
 */
using Logic.NFeature;

namespace Logic.NProtocol.NState.NRun.NParty
{
    class SN_Guest : IPacket
    {
        #region Constructors
        public SN_Guest() {}

        public uint Code { get { return NCode.Game.Party.SN_Guest; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            // The reader is cast to AReader because that is the type the Partner constructor is
            // given here.
            Party.Partner guest = new Party.Partner((Swift.Infra.IO.AReader)reader);
            Logic.Static.Entity.User.Property.Player.Party.UserTree.Add(guest.Handle, guest);

            Logic.NEvent.Static.GameParty.OnJoin(guest);
        }
        #endregion
    }
}
