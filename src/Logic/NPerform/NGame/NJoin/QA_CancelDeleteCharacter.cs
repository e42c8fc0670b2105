/*
 * Sends one character number under the QA_CancelDeleteCharacter code as a signed long; Send
 * creates the command and executes it immediately.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NJoin
{
	public class QA_CancelDeleteCharacter : ICommand
	{
		private long charNo;

		public QA_CancelDeleteCharacter(long charNo)
		{
			this.charNo = charNo;
		}

		public string Description { get { return string.Format("Join.QA_CancelDeleteCharacter : {0}", charNo); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Join.QA_CancelDeleteCharacter);
			writer.Write(charNo);
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(long charNo)
		{
			QA_CancelDeleteCharacter that = new QA_CancelDeleteCharacter(charNo);
			that.Execute();
		}
	}
}
