/*
 * Requests that the guild be dissolved, with a packet that carries only its protocol code; Send
 * builds the command and runs it.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NGuild
{
	// 02. 폭파
	public class QA_Destroy : ICommand
	{
		public QA_Destroy()
		{
		}

		public string Description { get { return string.Format("Guild.QA_Destroy"); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Guild.QA_Destroy);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send()
		{
			QA_Destroy that = new QA_Destroy();
			that.Execute();
		}
	}
}
