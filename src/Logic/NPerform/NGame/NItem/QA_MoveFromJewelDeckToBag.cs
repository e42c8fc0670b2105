/*
 * Sends a page and a slot byte under the QA_MoveFromJewelDeckToBag code, with no item number, and
 * Send creates and executes the command in one step.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NItem
{
	public class QA_MoveFromJewelDeckToBag : ICommand
	{
		private byte page;
		private byte slot;

		public QA_MoveFromJewelDeckToBag(byte page, byte slot)
		{
			this.page = page;
			this.slot = slot;
		}

		public string Description { get { return string.Format("Item.QA_MoveFromJewelDeckToBag : {0} / {1}", page, slot); } }

		public void Execute()
		{
			// Page goes out before slot, and both are bytes, so the order alone tells them apart.
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.QA_MoveFromJewelDeckToBag);
			writer.Write(page);
			writer.Write(slot);
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(byte page, byte slot)
		{
			QA_MoveFromJewelDeckToBag that = new QA_MoveFromJewelDeckToBag(page, slot);
			that.Execute();
		}
	}
}
