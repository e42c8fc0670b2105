using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NLogin
{
    class SN_RemoveGuest : IPacket
    {
        public uint Code { get { return 268501159u; } }

        public void Execute(Reader reader)
        {
            // Carries no body; the event is the whole reply.
            Logic.NEvent.Static.Login.OnRemoveGuest();
        }
    }
}
