/*
 * Posts the QA_UseFeverBuff world packet, which carries no fields after its code. Send creates the
 * command and executes it in one call, and Description is a fixed string.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
	public class QA_UseFeverBuff : ICommand
	{
		public QA_UseFeverBuff()
		{
		}

		public string Description
		{
			get { return string.Format("World.QA_UseFeverBuff"); }
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.World.QA_UseFeverBuff);

			Static.Entity.Channel.Post(writer);
		}

		public static void Send()
		{
			QA_UseFeverBuff command = new QA_UseFeverBuff();
			command.Execute();
		}
	}
}
