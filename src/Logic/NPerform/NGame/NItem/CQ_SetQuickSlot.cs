/*
 * Builds and posts a packet that assigns an item index to a quick slot. Send constructs the
 * command and runs Execute at once, which writes the slot byte and then the item ushort to the
 * shared channel.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;

	public class CQ_SetQuickSlot : ICommand
	{
		private byte slotIndex;

		private ushort itemIndex;

		public CQ_SetQuickSlot(byte slotIndex, ushort itemIndex)
		{
			this.slotIndex = slotIndex;
			this.itemIndex = itemIndex;
		}

		public string Description
		{
			get
			{
				return string.Format("Item.CQ_SetQuickSlot : {0} / {1}", this.slotIndex, this.itemIndex);
			}
		}

		public void Execute()
		{
			// The order of the writes is the order on the wire: the slot comes first, then the
			// item index.
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.CQ_SetQuickSlot);
			writer.Write<byte>(this.slotIndex);
			writer.Write<ushort>(this.itemIndex);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(byte slotIndex, ushort itemIndex)
		{
			CQ_SetQuickSlot command = new CQ_SetQuickSlot(slotIndex, itemIndex);
			command.Execute();
		}
	}
}
