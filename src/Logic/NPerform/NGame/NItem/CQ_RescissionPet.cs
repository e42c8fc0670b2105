/*
 * Posts a request about the pet in a deck slot, with the byte slot index as the only payload.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;
	using Swift.Infra.Network.Packet;

	public class CQ_RescissionPet : ICommand
	{
		public string Description { get { return string.Format("Item.CQ_RescissionPet : {0}", slotIndex); } }

		private byte	slotIndex;

		public CQ_RescissionPet (byte slotIndex)
		{
			this.slotIndex = slotIndex;
		}

		public void Execute ()
		{
			Writer writer = new Writer (Logic.NProtocol.NCode.Game.Item.CQ_RescissionPet);

			// The single byte slot index makes up the whole payload.
			writer.Write (slotIndex);

			Static.Entity.Channel.Post (writer);
		}
		
		public static void Send (byte slotIndex)
		{
			CQ_RescissionPet cmd = new CQ_RescissionPet (slotIndex);
			cmd.Execute ();
		}
	}
}
