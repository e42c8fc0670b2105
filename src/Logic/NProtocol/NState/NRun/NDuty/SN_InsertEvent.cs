#region

using Code.UI;
using Logic.NEvent.Static;
using Logic.NPerform.NUI;
using Logic.NTable.NFlyweight.NWorld;
using Logic.NTable.NFlyweight.NWorld.Region;
using Logic.Static.Entity;
using UnityEngine;

#endregion

namespace Logic.NProtocol.NState.NRun.NDuty
{
    /// <summary>
    /// Receives the insert event message; it reads nothing and does nothing.
    /// </summary>
    internal class SN_InsertEvent : IPacket
    {
        public SN_InsertEvent()
        {
        }

        public uint Code
        {
            get { return (uint) 268633000; }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
        }
    }
}
