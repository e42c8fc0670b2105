/*
 * Handles another member leaving. It reads the leaving handle; if a new leader handle follows, it
 * updates Leader and raises change-leader first. It then removes the leaver from UserTree and
 * raises the leave event with that partner.
 */
using System.Collections.Generic;

using Logic.NFeature;

namespace Logic.NProtocol.NState.NRun.NParty
{
    class SN_Leave : IPacket
    {
        #region Constructors
        public SN_Leave() { }

        public uint Code { get { return NCode.Game.Party.SN_Leave; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            const bool depend_true = true; bool ret;

            uint memberHandle;
            ret = reader.Read(out memberHandle);
            Swift.Infra.Trace.Assert(depend_true == ret);

            // With no party the packet is dropped before the optional leader handle is read.
            if (null == Logic.Static.Entity.User.Property.Player.Party) return;

            uint newLeaderHandle;
            ret = reader.Read(out newLeaderHandle);
            // The new leader handle is optional, and a failed read skips the leader change. As
            // elsewhere, a null Leader marks the local user as leader.
            if (ret)
            {
                // 새 리더가 내가 아닐때
                if (newLeaderHandle != Logic.Static.Entity.User.Handle)
                {
                    Party.Partner newLeader = Logic.Static.Entity.User.Property.Player.Party.UserTree[newLeaderHandle];
                    Logic.Static.Entity.User.Property.Player.Party.Leader = newLeader;
                }
                else
                    Logic.Static.Entity.User.Property.Player.Party.Leader = null;

                Logic.NEvent.Static.GameParty.OnChangeLeader();
            }

            // The partner is fetched before Remove so it can still be passed to OnLeave. The
            // indexer expects the handle to be present.
            Party.Partner member = Logic.Static.Entity.User.Property.Player.Party.UserTree[memberHandle];

            ret = Logic.Static.Entity.User.Property.Player.Party.UserTree.Remove(memberHandle);
            Swift.Infra.Trace.Assert(depend_true == ret);

            Logic.NEvent.Static.GameParty.OnLeave(member);
        }
        #endregion
    }
}
