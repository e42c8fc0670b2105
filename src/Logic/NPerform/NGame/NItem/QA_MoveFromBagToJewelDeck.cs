/*
 * Sends an item number with a target page and slot under the QA_MoveFromBagToJewelDeck code; Send
 * creates and executes the command at once.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NItem
{
	public class QA_MoveFromBagToJewelDeck : ICommand
	{
		private ulong itemNo;
		private byte page;
		private byte slot;

		public QA_MoveFromBagToJewelDeck(ulong itemNo, byte page, byte slot)
		{
			this.itemNo = itemNo;
			this.page = page;
			this.slot = slot;
		}

		public string Description { get { return string.Format("Item.QA_MoveFromBagToJewelDeck : {0} / {1} / {2}", itemNo, page, slot); } }

		public void Execute()
		{
			// Written as ulong itemNo, then page byte, then slot byte; page and slot share a type,
			// so their order is kept only by this sequence.
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.QA_MoveFromBagToJewelDeck);
			writer.Write(itemNo);
			writer.Write(page);
			writer.Write(slot);
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong itemNo, byte page, byte slot)
		{
			QA_MoveFromBagToJewelDeck that = new QA_MoveFromBagToJewelDeck(itemNo, page, slot);
			that.Execute();
		}
	}
}
