/*
 * Posts a request to move a bag item, identified by its handle, into a pet deck slot, through Send
 * followed immediately by Execute.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;
	using Swift.Infra.Network.Packet;

	public class CQ_MoveFromBagToPetDeck : ICommand
	{
		public string Description { get { return string.Format("Item.CQ_MoveFromBagToPetDeck : {0} / {1}", slotIndex, itemHandle); } }

		private byte	slotIndex;
		private ulong	itemHandle;

		public CQ_MoveFromBagToPetDeck (byte slotIndex, ulong itemHandle)
		{
			this.slotIndex = slotIndex;
			this.itemHandle = itemHandle;
		}

		public void Execute ()
		{
			Writer writer = new Writer (Logic.NProtocol.NCode.Game.Item.CQ_MoveFromBagToPetDeck);

			// The slot byte comes first and the ulong handle second, the same order as the
			// constructor arguments.
			writer.Write (slotIndex);
			writer.Write (itemHandle);

			Static.Entity.Channel.Post (writer);
		}
		
		public static void Send (byte slotIndex, ulong itemHandle)
		{
			CQ_MoveFromBagToPetDeck cmd = new CQ_MoveFromBagToPetDeck (slotIndex, itemHandle);
			cmd.Execute ();
		}
	}
}
