/*
 * Accepts the floor-change notice but reads nothing and changes nothing; Execute is empty.
 */
namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NMulungDojo
{
    internal class SN_ChangedFloor : IPacket
    {
        public SN_ChangedFloor() { }

        public uint Code
        {
            get
            {
                return NCode.Game.ThemaDungeon.SN_ChangedFloor;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
        }
    }
}
