/*
 * Binds the insert event packet code to an Execute that reads nothing and changes no state.
 */
#region

using Logic.NTable.NFlyweight.NWorld;
using UnityEngine;

#endregion

namespace Logic.NProtocol.NState.NRun.NDuty
{
    internal class SN_InsertEvent : IPacket
    {
        public SN_InsertEvent()
        {
        }

        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Duty.SN_InsertEvent; }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
        }
    }
}
