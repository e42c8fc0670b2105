/*
 * Consumes and disposes the ack for a quest dungeon start request. No event or state change
 * follows on either outcome.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NQuestDungeon
{
	class QA_Start : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.QA_QuestDungeonStart;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			using(Code.Ack ack = new Code.Ack(reader))
			{
				if(false == ack.Success)
				{
					return;
				}
			}
		}
	}
}
