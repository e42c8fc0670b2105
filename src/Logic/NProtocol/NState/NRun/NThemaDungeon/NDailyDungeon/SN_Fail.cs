/*
 * Raises the daily dungeon fail event without reading the packet or touching stored dungeon state.
 */
namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NDailyDungeon
{
    internal class SN_Fail : IPacket
    {
        public SN_Fail() { }

        public uint Code
        {
            get
            {
                return NCode.Game.ThemaDungeon.SN_DailyDungeonFail;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            Logic.NEvent.Static.GameThemaDungeon.OnDailyDungeonFail();
        }
    }
}
