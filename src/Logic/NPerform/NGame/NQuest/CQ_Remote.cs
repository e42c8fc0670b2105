/*
 * Posts a Quest CQ_Remote packet carrying a quest index and a sub index; Send constructs the
 * command and executes it at once.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NQuest
{
	public class CQ_Remote : ICommand
	{
		private ushort questIndex;

		private byte subIndex;

		public string Description
		{
			get
			{
				return string.Format("Quest.CQ_Remote : {0} / {1}", questIndex, subIndex);
			}
		}

		public CQ_Remote(ushort questIndex, byte subIndex)
		{
			this.questIndex = questIndex;
			this.subIndex = subIndex;
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Quest.CQ_Remote);
			// The ushort quest index comes before the byte sub index on the wire.
			writer.Write(questIndex);
			writer.Write(subIndex);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ushort questIndex, byte subIndex)
		{
			CQ_Remote command = new CQ_Remote(questIndex, subIndex);
			command.Execute();
		}
	}
}
