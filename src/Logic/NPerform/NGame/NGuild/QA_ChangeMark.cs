/*
 * Changes the guild mark. It sends one int mark value on a packet posted on the shared channel.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NGuild
{
	// 25.길드마크 변경
	public class QA_ChangeMark : ICommand
	{
		private int guildMark = 0;

		public QA_ChangeMark(int guildMark)
		{
			this.guildMark = guildMark;
		}

		public string Description
		{
			get { return string.Format("Guild.QA_ChangeMark : {0}", guildMark); }
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Guild.QA_ChangeMark);
			// The mark value is the only payload.
			writer.Write(guildMark);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(int guildMark)
		{
			QA_ChangeMark that = new QA_ChangeMark(guildMark);
			that.Execute();
		}
	}
}
