/*
 * Reads one bool and stores it in the user's ThemaDungeon.DevOpen flag, without raising any event.
 */
#region

using UnityEngine;

#endregion

namespace Logic.NProtocol.NState.NRun.NDevelop
{
    internal class SN_ThemaDungeonOpen : IPacket
    {
        public SN_ThemaDungeonOpen()
        {
        }

        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Develop.SN_ThemaDungeonOpen; }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool themaDungeonOpen;
            bool __state = reader.Read(out themaDungeonOpen);
            // If the bool cannot be read, the flag keeps its previous value.
            if (!__state)
                return;

            Logic.Static.Entity.User.ThemaDungeon.DevOpen = themaDungeonOpen;
        }
    }
}
