/*
 * Binds the remove event packet code to an empty Execute, so the payload is never read.
 */
#region

using UnityEngine;

#endregion

namespace Logic.NProtocol.NState.NRun.NDuty
{
    internal class SN_RemoveEvent : IPacket
    {
        public SN_RemoveEvent()
        {
        }

        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Duty.SN_RemoveEvent; }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
        }
    }
}
