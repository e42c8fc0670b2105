/*
 * Binds the use-buff packet code to a handler whose Execute does nothing with the packet.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class QA_UseBuff : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.QA_UseBuff; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
        }
    }
}
