namespace Logic.NProtocol.NState.NRun.NGuild
{
    class SN_CompleteUnSeal : IPacket
    {
        /// <summary>
        /// The body is not read and no state changes.
        /// </summary>
        public uint Code { get { return 268634805; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
        }
    }
}
