/*
 * Raises the daily dungeon start event only when the start request succeeds. The start and end
 * times arrive separately in the SN_Start notice.
 */
namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NDailyDungeon
{
    internal class QA_Start : IPacket
    {
        public QA_Start() { }

        public uint Code
        {
            get
            {
                return NCode.Game.ThemaDungeon.QA_DailyDungeonStart;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (var a = new Code.Ack(reader))
            {
                if (a.Success == false)
                {
                    return;
                }

                Logic.NEvent.Static.GameThemaDungeon.OnDailyDungeonStart();
            }
        }
    }
}
