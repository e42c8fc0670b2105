/*
 * Changes a guild member's grade. It sends the character number and the new grade, in that order,
 * on a packet posted on the shared channel.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NGuild
{
	// 38.길드원 계급 변경
	public class QA_ChangeGrade : ICommand
	{
		private ulong charNo = 0;
		private int grade    = 0;

		public QA_ChangeGrade(ulong charNo, int grade)
		{
			this.charNo = charNo;
			this.grade  = grade;
		}

		/// <summary>
		/// The log text shows only the character number, not the grade.
		/// </summary>
		public string Description { get { return string.Format("Guild.QA_ChangeGrade.CharNo: {0}", charNo); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Guild.QA_ChangeGrade);
			writer.Write(charNo);
			// The grade int follows the ulong character number.
			writer.Write(grade);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong charNo, int grade)
		{
			QA_ChangeGrade that = new QA_ChangeGrade(charNo, grade);
			that.Execute();
		}
	}
}
