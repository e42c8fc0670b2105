/*
 * Sends one item number under the QA_UseRandomMoney code; it is a signed long, so Writer's long
 * overload writes it.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NItem
{
	public class QA_UseRandomMoney : ICommand
	{
		private long itemNo;

		public QA_UseRandomMoney(long itemNo)
		{
			this.itemNo = itemNo;
		}

		public string Description { get { return string.Format("Item.QA_UseRandomMoney : {0}", itemNo); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.QA_UseRandomMoney);
			writer.Write(itemNo);
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(long itemNo)
		{
			QA_UseRandomMoney that = new QA_UseRandomMoney(itemNo);
			that.Execute();
		}
	}
}
