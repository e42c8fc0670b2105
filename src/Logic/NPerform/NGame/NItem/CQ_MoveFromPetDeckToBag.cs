/*
 * Posts a request to return whatever is in a pet deck slot to the bag, with the byte slot index as
 * the only payload.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;
	using Swift.Infra.Network.Packet;

	public class CQ_MoveFromPetDeckToBag : ICommand
	{
		public string Description { get { return string.Format("Item.CQ_MoveFromPetDeckToBag : {0}", slotIndex); } }

		private byte	slotIndex;

		public CQ_MoveFromPetDeckToBag (byte slotIndex)
		{
			this.slotIndex = slotIndex;
		}

		public void Execute ()
		{
			Writer writer = new Writer (Logic.NProtocol.NCode.Game.Item.CQ_MoveFromPetDeckToBag);

			// The slot index is the only field, so the request names no item or handle.
			writer.Write (slotIndex);

			Static.Entity.Channel.Post (writer);
		}
		
		public static void Send (byte slotIndex)
		{
			CQ_MoveFromPetDeckToBag cmd = new CQ_MoveFromPetDeckToBag (slotIndex);
			cmd.Execute ();
		}
	}
}
