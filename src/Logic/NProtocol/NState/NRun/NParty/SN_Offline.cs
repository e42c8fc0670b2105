/*
 * Marks a party member offline by handle and raises the offline event with the member's name and
 * number. With no party or an unknown handle, the handler returns without changing anything or
 * raising the event.
 */
using Logic.NFeature;

namespace Logic.NProtocol.NState.NRun.NParty
{
    class SN_Offline : IPacket
    {
        #region Constructors
        public SN_Offline() { }

        public uint Code { get { return NCode.Game.Party.SN_Offline; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            const bool depend_true = true; bool ret;

            uint handle;
            ret = reader.Read(out handle);
            Swift.Infra.Trace.Assert(depend_true == ret);

            User user = Logic.Static.Entity.User;
            Party party = user.Property.Player.Party;
            if (null == party) return;

            // TryGetValue leaves partner null for an unknown handle, which the next check turns
            // into an early return.
            Party.Partner partner = null;
            party.UserTree.TryGetValue(handle, out partner);
            if (null == partner) return;

            partner.Online = false;

            Logic.NEvent.Static.GameParty.OnOffline(partner.CharName, partner.CharNo);
        }
        #endregion
    }
}
