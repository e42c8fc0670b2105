/*
 * Reads a notice time and code name and hands both to the game operate notice event.
 */
using System;

namespace Logic.NProtocol.NState.NRun.NOperate
{
    class SN_Notice : IPacket
    {
        #region Constructors
        public SN_Notice() { }

        public uint Code { get { return NCode.Game.Operate.SN_Notice; } }
        #endregion


        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool ret;

            DateTime time;
            ret = reader.Read(out time);

            string codeName;
            ret = reader.Read(out codeName);
            // Only the code-name read is checked. On failure the notice is dropped and no event
            // fires.
            if (!ret) return;

            Logic.NEvent.Static.GameOperate.OnNotice(time, codeName);
        }
        #endregion
    }
}
