/*
 * Deserializes the daily dungeon reward data into the user's dungeon state, then raises the clear
 * event with the reward list as it stands after that read.
 */
namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NDailyDungeon
{
    internal class SN_Clear : IPacket
    {
        public SN_Clear() { }

        public uint Code
        {
            get
            {
                return NCode.Game.ThemaDungeon.SN_DailyDungeonClear;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            Logic.Static.Entity.User.ThemaDungeon.DailyDungeon.RewardDeserialize(reader);

            Logic.NEvent.Static.GameThemaDungeon.OnDailyDungeonClear(Logic.Static.Entity.User.ThemaDungeon.DailyDungeon.RewardList);
        }
    }
}
