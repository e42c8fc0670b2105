/*
 * Sends one item number under the QA_UseExpandBagTicket code; it is held as a signed long, so
 * Writer's long overload writes it.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NItem
{
	public class QA_UseExpandBagTicket : ICommand
	{
		private long itemNo;

		public QA_UseExpandBagTicket(long itemNo)
		{
			this.itemNo = itemNo;
		}

		public string Description { get { return string.Format("Item.QA_UseExpandBagTicket : {0}", itemNo); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.QA_UseExpandBagTicket);
			writer.Write(itemNo);
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(long itemNo)
		{
			QA_UseExpandBagTicket that = new QA_UseExpandBagTicket(itemNo);
			that.Execute();
		}
	}
}
