/*
 * Deletes a guild notice. It sends the notice number and a character number, in that order, on a
 * packet posted on the shared channel.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NGuild
{
	// 삭제
	public class QA_DeleteNotice : ICommand
	{
		private long noticeNo = 0;
		private ulong charNo  = 0;

		public QA_DeleteNotice(long noticeNo, ulong charNo)
		{
			this.noticeNo = noticeNo;
			this.charNo   = charNo;
		}

		/// <summary>
		/// The log text shows only the notice number.
		/// </summary>
		public string Description { get { return string.Format("Guild.QA_DeleteNotice : {0}", noticeNo); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Guild.QA_DeleteNotice);
			// The signed long notice number is written before the ulong character number.
			writer.Write(noticeNo);
			writer.Write(charNo);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(long noticeNo, ulong charNo)
		{
			QA_DeleteNotice that = new QA_DeleteNotice(noticeNo, charNo);
			that.Execute();
		}
	}
}
