/*
 * Sends one item number under the QA_JewelDeckExpansionPageCount code; Execute writes it to a
 * Writer and posts it, and Send does both steps in one call.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NItem
{
	public class QA_JewelDeckExpansionPageCount : ICommand
	{
		private ulong itemNo;

		public QA_JewelDeckExpansionPageCount(ulong itemNo)
		{
			this.itemNo = itemNo;
		}

		public string Description { get { return string.Format("Item.QA_JewelDeckExpansionPageCount : {0}", itemNo); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.QA_JewelDeckExpansionPageCount);
			writer.Write(itemNo);
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong itemNo)
		{
			QA_JewelDeckExpansionPageCount that = new QA_JewelDeckExpansionPageCount(itemNo);
			that.Execute();
		}
	}
}
