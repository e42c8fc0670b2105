/*
 * Binds the complete-unseal packet code to a handler whose Execute reads nothing and does nothing.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class SN_CompleteUnSeal : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.SN_CompleteUnSeal; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
        }
    }
}
