/*
 * Reads the start and end times, switches on the user's daily dungeon timer, stores both times,
 * and raises the start event with the same values.
 */
namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NDailyDungeon
{
    internal class SN_Start : IPacket
    {
        public SN_Start() { }

        public uint Code
        {
            get
            {
                return NCode.Game.ThemaDungeon.SN_DailyDungeonStart;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
			bool T = true;

			bool OK;

			System.DateTime startTime;
			OK = reader.Read(out startTime);

			System.DateTime endTime;
			OK = reader.Read(out endTime);
			Swift.Infra.Trace.Assert(T == OK);

			Logic.Static.Entity.User.ThemaDungeon.DailyDungeon.ActiveTimer = true;			// 서버에서 timer issue를 이걸로만 함.
			// Both times are stored before the event fires, so the user state already holds them
			// when listeners run.
			Logic.Static.Entity.User.ThemaDungeon.DailyDungeon.StartTime = startTime;
			Logic.Static.Entity.User.ThemaDungeon.DailyDungeon.EndTime = endTime;

			Logic.NEvent.Static.GameThemaDungeon.OnDailyDungeonStart(startTime, endTime);
        }
    }
}
