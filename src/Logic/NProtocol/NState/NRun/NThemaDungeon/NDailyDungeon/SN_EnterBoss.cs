/*
 * Raises the daily dungeon boss-entry event; nothing is read from the packet and no local state
 * changes.
 */
namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NDailyDungeon
{
    internal class SN_EnterBoss : IPacket
    {
        public SN_EnterBoss() { }

        public uint Code
        {
            get
            {
                return NCode.Game.ThemaDungeon.SN_DailyDungeonEnterBoss;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            Logic.NEvent.Static.GameThemaDungeon.OnDailyDungeonEnterBoss();
        }
    }
}
