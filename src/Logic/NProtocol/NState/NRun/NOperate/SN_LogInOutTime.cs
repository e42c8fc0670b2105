/*
 * Reads the account's last login and logout timestamps and stores both on the shared account
 * entity. The assert covers only the logout read, and no event is raised.
 */
using System;

namespace Logic.NProtocol.NState.NRun.NOperate
{
    class SN_LogInOutTime : IPacket
    {
        #region Constructors
        public SN_LogInOutTime() { }

        public uint Code { get { return NCode.Game.Operate.SN_LogInOutTime; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            const bool depend_true = true; bool ret;

            DateTime lastLogInTime;
            // Login time is read before logout time. This order must match the packet layout.
            ret = reader.Read(out lastLogInTime);

            DateTime lastLogOutTime;
            ret = reader.Read(out lastLogOutTime);
            Swift.Infra.Trace.Assert(depend_true == ret);

            Logic.Static.Entity.Account.LastLoginTime = lastLogInTime;
            Logic.Static.Entity.Account.LastLogoutTime = lastLogOutTime;
        }
        #endregion
    }
}
