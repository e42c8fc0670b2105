/*
 * Posts a Quest CQ_Talk packet carrying a dummy handle, a quest index and a sub index; Send builds
 * the command and executes it immediately.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NQuest
{
	public class CQ_Talk : ICommand
	{
		private uint dummyHandle;

		private ushort questIndex;

		private byte subIndex;

		public string Description
		{
			get
			{
				return string.Format("Quest.CQ_Talk : " + dummyHandle + " / " + questIndex + " / " + subIndex);
			}
		}

		public CQ_Talk(uint dummyHandle, ushort questIndex, byte subIndex)
		{
			this.dummyHandle = dummyHandle;
			this.questIndex = questIndex;
			this.subIndex = subIndex;
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Quest.CQ_Talk);
			// The wire order is the uint handle first, then the ushort quest index, then the byte
			// sub index.
			writer.Write(dummyHandle);
			writer.Write(questIndex);
			writer.Write(subIndex);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(uint dummyHandle, ushort questIndex, byte subIndex)
		{
			CQ_Talk command = new CQ_Talk(dummyHandle, questIndex, subIndex);
			command.Execute();
		}
	}
}
