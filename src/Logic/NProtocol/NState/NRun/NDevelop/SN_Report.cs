using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NDevelop
{
    class SN_Report : IPacket
    {
        public uint Code { get { return 268632246u; } }

        /// <summary>
        /// The body is ignored; registering the code only keeps it from being traced as unknown.
        /// </summary>
        public void Execute(Reader reader)
        {
        }
    }
}
