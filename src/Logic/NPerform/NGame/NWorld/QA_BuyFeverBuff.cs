/*
 * Posts the QA_BuyFeverBuff world packet carrying a single fever buff index. Send builds and
 * executes the command at once.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
	public class QA_BuyFeverBuff : ICommand
	{
		private ushort feverBuffIndex;

		public QA_BuyFeverBuff(ushort feverBuffIndex)
		{
			this.feverBuffIndex = feverBuffIndex;
		}

		public string Description
		{
			get { return string.Format("World.QA_BuyFeverBuff {0}", this.feverBuffIndex); }
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.World.QA_BuyFeverBuff);
			// The ushort index is the only field and follows the packet code directly, with no
			// tick.
			writer.Write(this.feverBuffIndex);

			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ushort feverBuffIndex)
		{
			QA_BuyFeverBuff command = new QA_BuyFeverBuff(feverBuffIndex);
			command.Execute();
		}
	}
}
