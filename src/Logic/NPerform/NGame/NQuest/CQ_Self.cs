/*
 * Posts a Quest CQ_Self packet with a quest index and a sub index, laid out like CQ_Remote but
 * under its own code. Send builds and executes the command immediately.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NQuest
{
	public class CQ_Self : ICommand
	{
		private ushort questIndex;

		private byte subIndex;

		public string Description
		{
			get
			{
				return string.Format("Quest.CQ_Self : {0} / {1}", questIndex, subIndex);
			}
		}

		public CQ_Self(ushort questIndex, byte subIndex)
		{
			this.questIndex = questIndex;
			this.subIndex = subIndex;
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Quest.CQ_Self);
			writer.Write(questIndex);
			writer.Write(subIndex);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ushort questIndex, byte subIndex)
		{
			CQ_Self command = new CQ_Self(questIndex, subIndex);
			command.Execute();
		}
	}
}
