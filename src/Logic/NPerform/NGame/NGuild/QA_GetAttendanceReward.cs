/*
 * Claims a guild attendance reward. It sends one attendance number on a packet posted on the
 * shared channel.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NGuild
{
	// 54.길드출석체크 보상 수령
	public class QA_GetAttendanceReward : ICommand
	{
		private ulong attendanceNo = 0;

		public QA_GetAttendanceReward(ulong attendanceNo)
		{
			this.attendanceNo = attendanceNo;
		}

		public string Description { get { return string.Format("Guild.QA_GetAttendanceReward : {0}", attendanceNo); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Guild.QA_GetAttendanceReward);
			// The attendance number is the only payload.
			writer.Write(attendanceNo);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong attendanceNo)
		{
			QA_GetAttendanceReward that = new QA_GetAttendanceReward(attendanceNo);
			that.Execute();
		}
	}
}
