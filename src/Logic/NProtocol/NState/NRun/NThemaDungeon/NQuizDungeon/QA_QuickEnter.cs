/*
 * Handles the quiz dungeon quick-enter reply. After the flag reset and ack check, an idle reply
 * goes to the away-pending flow. Otherwise it reads flyweight, mode, difficulty and a start tick,
 * stores them on the thema dungeon and quiz state, and opens the wait room.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NQuizDungeon
{
	class QA_QuickEnter : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.QA_QuizDungeonQuickEnter;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool										R_OK = true;

			Logic.Static.Entity.User.ThemaDungeon.enterSend = false;
			using(Code.Ack ack = new Code.Ack(reader))
			{
				if(false == ack.Success)
				{
					return;
				}


				bool									result;

				bool									idle;
				result = reader.Read(out idle);

				if(true == idle)
				{
					GameJoin.OnAwayPending();
				}
				else
				{
					Logic.Static.Entity.GameServer.AwayCallback = null;

					// This order differs from the other quick-enter replies: difficulty comes
					// before a start tick, and there is no created tick or capability flag.
					int										flyweightIndex;
					result = reader.Read(out flyweightIndex);

					int										modeIndex;
					result = reader.Read(out modeIndex);

					int										difficulty;
					result = reader.Read(out difficulty);

					ulong									startTick;
					result = reader.Read(out startTick);


					Swift.Infra.Trace.Assert(R_OK == result);

					NFeature.NProperty.ThemaDungeon	themaDungeon = Logic.Static.Entity.User.ThemaDungeon;

					themaDungeon.Flyweight							= NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.Container.SearchIndex(flyweightIndex);
					themaDungeon.ModeIndex							= modeIndex;
					// Kept on the quiz sub-state so later quiz handling can read when the round
					// starts.
					themaDungeon.QuizDungeon.StartTick				= startTick;

					// Passes 0 for the tick slot and false for both flags, because this reply
					// carries neither value.
					GameThemaDungeon.OnWaitRoomOpen(false, 0, difficulty, false);
				}
			}
		}
	}
}
