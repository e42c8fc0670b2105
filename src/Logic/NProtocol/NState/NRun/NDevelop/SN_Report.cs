/*
 * Takes the SN_Report code, but reads nothing and raises nothing when the packet arrives.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NDevelop
{
    class SN_Report : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Develop.SN_Report; } }

        public void Execute(Reader reader)
        {
        }
    }
}
