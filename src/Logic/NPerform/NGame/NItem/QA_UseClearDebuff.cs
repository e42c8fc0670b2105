/*
 * Sends one ulong item number under the QA_UseClearDebuff code; Send creates the command and
 * executes it in one call.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NItem
{
	public class QA_UseClearDebuff : ICommand
	{
		private ulong itemNo;

		public QA_UseClearDebuff(ulong itemNo)
		{
			this.itemNo = itemNo;
		}

		public string Description { get { return string.Format("Item.QA_UseClearDebuff : {0}", itemNo); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.QA_UseClearDebuff);
			writer.Write(itemNo);
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong itemNo)
		{
			QA_UseClearDebuff that = new QA_UseClearDebuff(itemNo);
			that.Execute();
		}
	}
}
