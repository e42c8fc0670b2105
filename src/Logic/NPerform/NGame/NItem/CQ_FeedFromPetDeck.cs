/*
 * Posts a request to feed the pet in a deck slot with a count of one item, and Send builds the
 * command and executes it straight away.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;
	using Swift.Infra.Network.Packet;

	public class CQ_FeedFromPetDeck : ICommand
	{
		public string Description { get { return string.Format("Item.CQ_FeedFromPetDeck : {0} / {1} / {2}", slotIndex, itemIndex, itemCount); } }

		private byte	slotIndex;
		private ushort	itemIndex;
		private ushort	itemCount;
		
		public CQ_FeedFromPetDeck (byte slotIndex, ushort itemIndex, ushort itemCount)
		{
			this.slotIndex = slotIndex;
			this.itemIndex = itemIndex;
			this.itemCount = itemCount;
		}

		public void Execute ()
		{
			Writer writer = new Writer (Logic.NProtocol.NCode.Game.Item.CQ_FeedFromPetDeck);

			// The write order is slotIndex (byte), then itemIndex and itemCount (both ushort), and
			// itemCount is not checked, so a count of zero is sent as it is.
			writer.Write (slotIndex);
			writer.Write (itemIndex);
			writer.Write (itemCount);

			Static.Entity.Channel.Post (writer);
		}
		
		public static void Send (byte slotIndex, ushort itemIndex, ushort itemCount)
		{
			CQ_FeedFromPetDeck cmd = new CQ_FeedFromPetDeck (slotIndex, itemIndex, itemCount);
			cmd.Execute ();
		}
	}
}
