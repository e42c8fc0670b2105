/*
 * Posts a request to move a bag item, identified by its handle, into a suit position given as a
 * byte offset, through Send followed immediately by Execute.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;
	using Swift.Infra.Network.Packet;

	public class CQ_MoveFromBagToSuit : ICommand
	{
		public string Description { get { return string.Format("Party.CQ_MoveFromBagToSuit : {0} / {1}", itemHandle, suitOffset); } }
		
		private ulong		itemHandle;
		private byte		suitOffset;
		
		public CQ_MoveFromBagToSuit( ulong itemHandle, byte suitOffset )
		{
			this.itemHandle = itemHandle;
			this.suitOffset = suitOffset;
		}
		
		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.CQ_MoveFromBagToSuit);

			// The ulong handle is written first and the byte suitOffset after it, which is the
			// reverse of the slot-first order used by the pet deck requests.
			writer.Write(itemHandle);
			writer.Write(suitOffset);

			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong itemHandle, byte suitOffset)
		{
			CQ_MoveFromBagToSuit cmd = new CQ_MoveFromBagToSuit(itemHandle, suitOffset);
			cmd.Execute();

		}
	} 
}
