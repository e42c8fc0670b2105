/*
 * Ignores the packet body and only raises the login event OnRemoveGuest.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NLogin
{
    class SN_RemoveGuest : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Login.SN_RemoveGuest; } }

        public void Execute(Reader reader)
        {
            Logic.NEvent.Static.Login.OnRemoveGuest();
        }
    }
}
