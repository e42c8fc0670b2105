/*
 * Posts a Quest QA_Tutorial packet with a quest index and a passive offset; Send constructs the
 * command and runs Execute at once.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NQuest
{
	public class QA_Tutorial : ICommand
	{
		private ushort questIndex;

		private byte passiveOffset;

		public string Description
		{
			get
			{
				return string.Format("Quest.QA_Tutorial : {0} / {1}", questIndex, passiveOffset);
			}
		}

		public QA_Tutorial(ushort questIndex, byte passiveOffset)
		{
			this.questIndex = questIndex;
			this.passiveOffset = passiveOffset;
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Quest.QA_Tutorial);
			// The ushort quest index goes first, then the byte passive offset, in the same order
			// as the constructor arguments.
			writer.Write(questIndex);
			writer.Write(passiveOffset);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ushort questIndex, byte passiveOffset)
		{
			QA_Tutorial command = new QA_Tutorial(questIndex, passiveOffset);
			command.Execute();
		}
	}
}
