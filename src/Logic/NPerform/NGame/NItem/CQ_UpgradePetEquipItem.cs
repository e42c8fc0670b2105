/*
 * Posts an upgrade request for a pet equipment slot, made of a single byte. Send builds the
 * command and executes it right away, so no state outlives the call.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;

	public class CQ_UpgradePetEquipItem : ICommand
	{
		private byte slotIndex;

		public CQ_UpgradePetEquipItem(byte slotIndex)
		{
			this.slotIndex = slotIndex;
		}

		public string Description
		{
			get
			{
				return string.Format("Item.CQ_UpgradePetEquipItem : {0}", this.slotIndex);
			}
		}

		public void Execute()
		{
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.CQ_UpgradePetEquipItem);
			// The payload is just the slot byte, written as given; nothing here checks its range.
			writer.Write<byte>(this.slotIndex);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(byte slotIndex)
		{
			CQ_UpgradePetEquipItem command = new CQ_UpgradePetEquipItem(slotIndex);
			command.Execute();
		}
	}
}
