/*
 * Builds and posts a rock-paper-scissors event request. Send takes the reward frame from the
 * user's event state, not from the caller, and pairs it with the caller's event index, play count
 * and hand type. Execute writes the four values onto a packet and posts it on the shared channel.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;
using NCode = Logic.NProtocol.NCode;

namespace Logic.NPerform.NGame.NEvent
{
	// 00. 서버 이벤트. 가위바위보
	public class QA_RockPaperScissorsRun : ICommand
	{
		private int eventIndex = 0;
		private int    playCount   = 0;
		private uint   rewardFrame = 0;
		private int    handType    = 0;

		public QA_RockPaperScissorsRun(int eventIndex, int playCount, uint rewardFrame, int handType)
		{
			this.eventIndex  = eventIndex;
			this.playCount   = playCount;
			this.rewardFrame = rewardFrame;
			this.handType    = handType;
		}

		/// <summary>
		/// The log text shows the first three values; handType is sent but not shown here.
		/// </summary>
		public string Description { get { return string.Format("NEvent.QA_RockPaperScissorsRun : {0} / {1} / {2}", eventIndex, playCount, rewardFrame); } }

		public void Execute()
		{
			Writer writer = new Writer(NCode.Game.Event.QA_RockPaperScissorsRun);
			// The write order sets the packet layout: event index, play count, reward frame, hand
			// type.
			writer.Write(eventIndex);
			writer.Write(playCount);
			writer.Write(rewardFrame);
			writer.Write(handType);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(int eventIndex, int playCount, int handType)
		{
			// The frame is read at send time, so it is whatever value the user's event state holds
			// at that moment.
			uint rewardFrame = Static.Entity.User.EventRockPaperScissors.RewardFrame;

			QA_RockPaperScissorsRun that = new QA_RockPaperScissorsRun(eventIndex, playCount, rewardFrame, handType);
			that.Execute();
		}
	}
}
