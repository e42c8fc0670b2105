/*
 * Requests leaving the guild with a packet that carries only its protocol code; Send builds the
 * command and runs it.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NGuild
{
	// 03. 탈퇴
	public class QA_Exit : ICommand
	{
		public QA_Exit()
		{
		}

		public string Description { get { return string.Format("Guild.QA_Exit"); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Guild.QA_Exit);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send()
		{
			QA_Exit that = new QA_Exit();
			that.Execute();
		}
	}
}
