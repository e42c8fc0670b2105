/*
 * Reads a seed string and hands it to the game operate seed event. The event is raised whatever
 * the read returns.
 */
namespace Logic.NProtocol.NState.NRun.NOperate
{
    class SN_XignCodeSeed : IPacket
    {
        #region Constructors
        public SN_XignCodeSeed() { }

        public uint Code { get { return NCode.Game.Operate.SN_XignCodeSeed; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            string seed;
            bool ret = reader.Read(out seed);
            Logic.NEvent.Static.GameOperate.OnXignCodeSeed(seed);
        }
        #endregion
    }
}
