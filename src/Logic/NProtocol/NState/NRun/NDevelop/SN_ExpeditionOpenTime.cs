/*
 * Reads a bool and stores it as the expedition's DevOpen flag. If the read fails, the flag keeps
 * its previous value.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NDevelop
{
    class SN_ExpeditionOpenTime : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Develop.SN_ExpeditionOpenTime; } }

        public void Execute(Reader reader)
        {

            bool tr = false;
            bool r = reader.Read(out tr);
            if (false == r)
                return;

            Logic.Static.Entity.User.Expedition.DevOpen = tr;            
        }
    }
}
