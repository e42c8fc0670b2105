/*
 * Requests the contribution gain boost with a packet that carries only its protocol code; Send
 * builds the command and runs it.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NGuild
{
	// 50.공헌도획득 100배
	public class QA_IncreasedTribute : ICommand
	{
		public QA_IncreasedTribute()
		{
		}

		public string Description { get { return string.Format("Guild.QA_IncreasedTribute"); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Guild.QA_IncreasedTribute);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send()
		{
			QA_IncreasedTribute that = new QA_IncreasedTribute();
			that.Execute();
		}
	}
}
