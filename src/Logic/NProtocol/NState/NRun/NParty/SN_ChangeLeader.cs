/*
 * Updates the party leader from a handle in the packet, turns off the player's auto invite, then
 * raises the change-leader event.
 */
using Logic.NFeature;

namespace Logic.NProtocol.NState.NRun.NParty
{
    class SN_ChangeLeader : IPacket
    {
        #region Constructors
        public SN_ChangeLeader() { }

        public uint Code { get { return NCode.Game.Party.SN_ChangeLeader; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool ret;

            uint newLeaderHandle;
            ret = reader.Read(out newLeaderHandle);

            // 새 리더가 내가 아닐때
            if (Logic.Static.Entity.User.Handle != newLeaderHandle)
            {
                // Leader is set to a partner only for other members; when the handle is the local
                // user's, Leader becomes null. The indexer expects the handle to be in UserTree.
                Party.Partner newLeader = Logic.Static.Entity.User.Property.Player.Party.UserTree[newLeaderHandle];
                Logic.Static.Entity.User.Property.Player.Party.Leader = newLeader;
            }
            else
                Logic.Static.Entity.User.Property.Player.Party.Leader = null;

            // Auto invite is reset on every leader change, whoever the new leader is.
            Logic.Static.Entity.User.Property.Player.AutoInvite = false;

            Logic.NEvent.Static.GameParty.OnChangeLeader();
        }
        #endregion
    }
}
