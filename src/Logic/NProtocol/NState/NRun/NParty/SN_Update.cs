/*
 * Applies an incremental party update from the packet to the existing party and raises the update
 * event if a listener is registered. Any exception is caught and logged, with a breadcrumb saying
 * whether the player or the party was null, so it does not leave the handler.
 */
using System;

namespace Logic.NProtocol.NState.NRun.NParty
{
    class SN_Update : IPacket
    {
        #region Constructors
        public SN_Update() { }

        public uint Code { get { return NCode.Game.Party.SN_Update; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {                      
            try
            {
                // With no party the update is skipped and the payload is left unread.
                if (null == Logic.Static.Entity.User.Property.Player.Party) return;

                Logic.Static.Entity.User.Property.Player.Party.Update(reader);
                if (Logic.NEvent.Static.GameParty != null)
                    Logic.NEvent.Static.GameParty.OnUpdate();
            }
            catch(Exception e)
            {
                // The breadcrumb is written before the exception trace, so the log shows which
                // reference was missing.
                if (null == Logic.Static.Entity.User.Property.Player)
                    Swift.Infra.Trace.Breadcrumb("Player is null");
                else if (null == Logic.Static.Entity.User.Property.Player.Party)
                    Swift.Infra.Trace.Breadcrumb("Party is null");

                Swift.Infra.Trace.Exception(e);
            }
        }
        #endregion
    }
}
