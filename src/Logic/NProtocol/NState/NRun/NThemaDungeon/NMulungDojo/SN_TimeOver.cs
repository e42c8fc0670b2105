/*
 * Handles the same payload as the dojo clear notice. It deserializes into the user's dojo state,
 * then raises the time-over event with the clear seconds, floor and ranking taken from it.
 */
namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NMulungDojo
{
    internal class SN_TimeOver : IPacket
    {
        public SN_TimeOver() { }

        public uint Code
        {
            get
            {
                return NCode.Game.ThemaDungeon.SN_TimeOver;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            Logic.Static.Entity.User.ThemaDungeon.MulungDojo.Deserialize(reader);

            NFeature.NProperty.NThemaDungeon.MulungDojo mulungDojo = Logic.Static.Entity.User.ThemaDungeon.MulungDojo;

            Logic.NEvent.Static.GameThemaDungeon.OnTimeOver(mulungDojo.ClearSecond, mulungDojo.ClearFloor, mulungDojo.RankingOrder);
        }
    }
}
