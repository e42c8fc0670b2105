/*
 * Posts an expedition start packet that carries only its protocol code and no payload; Send
 * creates the command and runs Execute at once.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NExpedition
{
	// 07. 시작
	public class QA_Start : ICommand
	{
		public QA_Start()
		{
		}

		public string Description { get { return string.Format("Expedition.QA_Start : "); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Expedition.QA_Start);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send()
		{
			QA_Start that = new QA_Start();
			that.Execute();
		}
	}
}
