using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NLogin
{
    class QA_Logout : IPacket
    {
        public uint Code { get { return 268500995u; } }

        public void Execute(Reader reader)
        {
            // Channel is read without a null check; OnClose sets it to null, so this handler
            // relies on a live channel.
            Logic.Static.Entity.Channel.TryClose("QA_Logout");
        }
    }
}
