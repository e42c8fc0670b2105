/*
 * Posts a Quest CN_EnableAutoHunt notification naming a quest, a sub index and a dummy index. Send
 * constructs the command and executes it immediately, and Description echoes all three values.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NQuest
{
	public class CN_EnableAutoHunt : ICommand
	{
		private ushort questIndex;

		private byte subIndex;

		private ushort dummyIndex;

		public string Description
		{
			get
			{
				return string.Format("Quest.CN_EnableAutoHunt : " + questIndex + " / " + subIndex + " / " + dummyIndex);
			}
		}

		public CN_EnableAutoHunt(ushort questIndex, byte subIndex, ushort dummyIndex)
		{
			this.questIndex = questIndex;
			this.subIndex = subIndex;
			this.dummyIndex = dummyIndex;
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Quest.CN_EnableAutoHunt);
			// The wire order is ushort quest index, then byte sub index, then ushort dummy index.
			writer.Write(questIndex);
			writer.Write(subIndex);
			writer.Write(dummyIndex);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ushort questIndex, byte subIndex, ushort dummyIndex)
		{
			CN_EnableAutoHunt command = new CN_EnableAutoHunt(questIndex, subIndex, dummyIndex);
			command.Execute();
		}
	}
}
