/*
 * Posts the QA_RuneTouch world packet carrying one uint handle. Send builds the command and
 * executes it at once.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
	public class QA_RuneTouch : ICommand
	{
		private uint dummyHandle;

		public QA_RuneTouch(uint dummyHandle)
		{
			this.dummyHandle = dummyHandle;
		}

		public string Description
		{
			// The handle is appended to the text directly. The text then has no placeholders, so
			// Format returns it unchanged.
			get { return string.Format("World.QA_RuneTouch : " + this.dummyHandle); }
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.World.QA_RuneTouch);
			writer.Write(this.dummyHandle);

			Static.Entity.Channel.Post(writer);
		}

		public static void Send(uint dummyHandle)
		{
			QA_RuneTouch command = new QA_RuneTouch(dummyHandle);
			command.Execute();
		}
	}
}
