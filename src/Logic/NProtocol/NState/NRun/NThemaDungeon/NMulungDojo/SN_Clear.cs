/*
 * Deserializes the dojo result into the user's dojo state. It then raises the clear event with the
 * clear seconds, cleared floor and ranking read back from that state.
 */
namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NMulungDojo
{
    internal class SN_Clear : IPacket
    {
        public SN_Clear() { }

        public uint Code
        {
            get
            {
                return NCode.Game.ThemaDungeon.SN_Clear;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            Logic.Static.Entity.User.ThemaDungeon.MulungDojo.Deserialize(reader);

            NFeature.NProperty.NThemaDungeon.MulungDojo mulungDojo = Logic.Static.Entity.User.ThemaDungeon.MulungDojo;

            Logic.NEvent.Static.GameThemaDungeon.OnMulungDojoClear(mulungDojo.ClearSecond, mulungDojo.ClearFloor, mulungDojo.RankingOrder);
        }
    }
}
