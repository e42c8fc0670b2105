/*
 * Reads a floor index and an add count, asserting after each read, and passes both to the
 * round-effect event. Neither value is stored on the user.
 */
namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NMulungDojo
{
    internal class SN_Effect : IPacket
    {
        public SN_Effect() { }

        public uint Code
        {
            get
            {
                return NCode.Game.ThemaDungeon.SN_Effect;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool T = true;

            bool OK;

            byte floorIndex;
            OK = reader.Read(out floorIndex);
            Swift.Infra.Trace.Assert(T == OK);

            int addCount;
            OK = reader.Read(out addCount);
            Swift.Infra.Trace.Assert(T == OK);

            Logic.NEvent.Static.GameThemaDungeon.OnMulungDojoRoundEffect(floorIndex, addCount);
        }
    }
}
