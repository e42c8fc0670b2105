/*
 * Posts a Quest CQ_Giveup packet carrying the quest index as a ushort. Send builds the command and
 * executes it immediately, and no local state changes.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NQuest
{
	public class CQ_Giveup : ICommand
	{
		private ushort questIndex;

		public string Description
		{
			get
			{
				return string.Format("Quest.CQ_Giveup : {0}", questIndex);
			}
		}

		public CQ_Giveup(ushort questIndex)
		{
			this.questIndex = questIndex;
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Quest.CQ_Giveup);
			writer.Write(questIndex);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ushort questIndex)
		{
			CQ_Giveup command = new CQ_Giveup(questIndex);
			command.Execute();
		}
	}
}
