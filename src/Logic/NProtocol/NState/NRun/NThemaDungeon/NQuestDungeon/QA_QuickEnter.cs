/*
 * Handles the quest dungeon quick-enter reply, following the same steps as the pyramid one. The
 * pending-enter flag is cleared, the ack is checked, and an idle reply goes to the away-pending
 * flow. Otherwise the setup fields are read, flyweight and mode are stored on the shared thema
 * dungeon state, and the wait room opens.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NQuestDungeon
{
	class QA_QuickEnter : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.QA_QuestDungeonQuickEnter;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool										R_OK = true;

			// Reset before the ack check, so the flag is released even when the server rejects the
			// request.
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

				// The idle case stops reading here, so the remaining bytes stay unread.
				if(true == idle)
				{
					GameJoin.OnAwayPending();
				}
				else
				{
					Logic.Static.Entity.GameServer.AwayCallback = null;

					// Wire order: flyweight index, mode, created tick, difficulty, capability
					// flag; it must stay in step with the server.
					int										flyweightIndex;
					result = reader.Read(out flyweightIndex);

					int										modeIndex;
					result = reader.Read(out modeIndex);

					ulong									createdTick;
					result = reader.Read(out createdTick);

					int										difficulty;
					result = reader.Read(out difficulty);

					bool								isCapable;
					result = reader.Read(out isCapable);

					Swift.Infra.Trace.Assert(R_OK == result);

					NFeature.NProperty.ThemaDungeon				themaDungeon			= Logic.Static.Entity.User.ThemaDungeon;

					themaDungeon.Flyweight				= NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.Container.SearchIndex(flyweightIndex);
					themaDungeon.ModeIndex				= modeIndex;

					GameThemaDungeon.OnWaitRoomOpen(false, createdTick, difficulty, isCapable);
				}
			}
		}
	}
}
