/*
 * Handles the quest dungeon clear code with an Execute that reads no fields and raises no event.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NQuestDungeon
{
	class SN_Clear : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.SN_QuestDungeonClear;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
		}
	}
}
