/*
 * Stores a server shutdown state (active flag, client-exit flag, kick time, notice code) on the
 * shared local-active entity. It sets session reconnectability from the exit flag, then raises the
 * shutdown event with that entity.
 */
using System;

namespace Logic.NProtocol.NState.NRun.NOperate
{
    class SN_Shutdown : IPacket
    {
        #region Constructors
        public SN_Shutdown() { }

        public uint Code { get { return NCode.Game.Operate.SN_Shutdown; } }
        #endregion


        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool ret;

            bool active;
            ret = reader.Read(out active);

            bool exitClient;
            ret = reader.Read(out exitClient);

            DateTime kickTime;
            ret = reader.Read(out kickTime);

            string noticeCode;
            ret = reader.Read(out noticeCode);
            // Only the last read is checked. If it fails, nothing is stored and no event fires.
            if (!ret) return;

            Logic.Static.Entity.GameServer.LocalActive.Active = active;
            Logic.Static.Entity.GameServer.LocalActive.ExitClient = exitClient;
            Logic.Static.Entity.GameServer.LocalActive.KickTime = kickTime;
            Logic.Static.Entity.GameServer.LocalActive.NoticeCode = noticeCode;

            // Reconnecting is disabled exactly when the server asks the client to exit, and
            // enabled in every other case.
            if (exitClient)
                Logic.Static.Entity.Session.Reconnectable = false;
            else
                Logic.Static.Entity.Session.Reconnectable = true;
            
            Logic.NEvent.Static.GameOperate.OnShutDown(Logic.Static.Entity.GameServer.LocalActive);
        }
        #endregion
    }
}
