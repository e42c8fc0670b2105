/*
 * Handles the reply to creating a quest dungeon room. It clears the pending-enter flag, and on a
 * successful ack reads flyweight index, mode and difficulty. It stores the first two on the user's
 * thema dungeon state and opens the wait room.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NQuestDungeon
{
	class QA_Create : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.QA_QuestDungeonCreate;} }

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

				int										flyweightIndex;
				result = reader.Read(out flyweightIndex);

				int										modeIndex;
				result = reader.Read(out modeIndex);

				int										difficulty;
				result = reader.Read(out difficulty);

				Swift.Infra.Trace.Assert(R_OK == result);

				NFeature.NProperty.ThemaDungeon				themaDungeon			= Logic.Static.Entity.User.ThemaDungeon;

					themaDungeon.Flyweight				= NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.Container.SearchIndex(flyweightIndex);
					themaDungeon.ModeIndex				= modeIndex;

					// Unlike quick enter, the first flag is true, the player's own character
					// number fills the second slot, and the last flag is fixed to true.
					GameThemaDungeon.OnWaitRoomOpen(true, Logic.Static.Entity.User.Property.Player.CharNo, difficulty, true);
			}
		}
	}
}
