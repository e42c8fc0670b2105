/*
 * Requests a guild attendance check with a packet that has no payload.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NGuild
{
	// 34.출석체크요청
	public class QA_Attendance : ICommand
	{
		public QA_Attendance()
		{
		}

		public string Description { get { return string.Format("Guild.QA_Attendance "); } }

		public void Execute()
		{
			// The protocol code is given as a numeric literal here, not taken from the code table.
			Writer writer = new Writer(0x10030A29);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send()
		{
			QA_Attendance that = new QA_Attendance();
			that.Execute();
		}
	}
}
