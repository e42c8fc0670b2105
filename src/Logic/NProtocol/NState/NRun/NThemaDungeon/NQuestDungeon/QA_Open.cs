/*
 * Consumes the ack for a quest dungeon open request and raises the open event only on success. No
 * payload beyond the ack is read.
 */
using Logic.NProtocol;
using Logic.NProtocol.NCode;
using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NQuestDungeon
{
	class QA_Open : IPacket
	{
		public uint	Code						{ get {return Game.ThemaDungeon.QA_QuestDungeonOpen;} }

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			using(Code.Ack ack = new Code.Ack(reader))
			{
				if(false == ack.Success)
				{
					return;
				}

				GameThemaDungeon.OnQuestDungeonOpen();
			}
		}
	}
}
