/*
 * Posts a request to equip the item identified by a handle onto a pet deck slot, through Send
 * followed immediately by Execute.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;
	using Swift.Infra.Network.Packet;

	public class CQ_InstallPetEquipItem : ICommand
	{
		public string Description { get { return string.Format("Item.CQ_InstallPetEquipItem : {0} / {1}", slotIndex, itemHandle); } }

		private byte	slotIndex;
		private ulong	itemHandle;

		public CQ_InstallPetEquipItem (byte slotIndex, ulong itemHandle)
		{
			this.slotIndex = slotIndex;
			this.itemHandle = itemHandle;
		}

		public void Execute ()
		{
			Writer writer = new Writer (Logic.NProtocol.NCode.Game.Item.CQ_InstallPetEquipItem);

			// The byte slot is written before the ulong item handle, so reordering these calls
			// changes the packet layout.
			writer.Write (slotIndex);
			writer.Write (itemHandle);

			Static.Entity.Channel.Post (writer);
		}
		
		public static void Send (byte slotIndex, ulong itemHandle, ushort packageIndex)
		{
			CQ_InstallPetEquipItem cmd = new CQ_InstallPetEquipItem (slotIndex, itemHandle);
			cmd.Execute ();
		}
	}
}
