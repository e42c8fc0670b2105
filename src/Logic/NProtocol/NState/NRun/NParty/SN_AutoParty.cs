/*
 * Builds a new party from the packet through Party.Serialize and installs it as the player's
 * party. It then empties the pending invitation queue and raises the auto-party event.
 */
using System.Collections.Generic;

using Logic.NFeature;

namespace Logic.NProtocol.NState.NRun.NParty
{
    class SN_AutoParty : IPacket
    {
        #region Constructors
        public SN_AutoParty() { }

        public uint Code { get { return NCode.Game.Party.SN_AutoParty; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            Logic.NFeature.Party party = new Logic.NFeature.Party();
            party.Serialize(reader);

            Logic.Static.Entity.User.Property.Player.Party = party;
            // Pending invitations are discarded once the player has a party.
            Logic.Static.Entity.User.PartyInvitation.Queue.Clear();

            Logic.NEvent.Static.GameParty.OnAutoParty();
        }
        #endregion
    }
}
