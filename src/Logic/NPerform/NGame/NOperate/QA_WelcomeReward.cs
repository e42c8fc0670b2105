/*
 * Sends an event index and a reward offset in a QA_WelcomeReward packet. Send builds the command
 * and runs Execute immediately, and Description echoes both values for tracing.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NOperate
{
	public class QA_WelcomeReward : ICommand
	{
		private int eventIndex;

		private int rewardOffset;

		public string Description
		{
			get
			{
				return string.Format("Operate.QA_WelcomeReward : {0} / {1}", eventIndex, rewardOffset);
			}
		}

		public QA_WelcomeReward(int eventIndex, int rewardOffset)
		{
			this.eventIndex = eventIndex;
			this.rewardOffset = rewardOffset;
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Operate.QA_WelcomeReward);
			// Both values are written as int, with eventIndex before rewardOffset; the packet
			// layout follows this order.
			writer.Write(eventIndex);
			writer.Write(rewardOffset);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(int eventIndex, int rewardOffset)
		{
			QA_WelcomeReward command = new QA_WelcomeReward(eventIndex, rewardOffset);
			command.Execute();
		}
	}
}
