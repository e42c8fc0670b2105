/*
 * Sends an item upgrade request. Send stores the item handle and four flags, and Execute then
 * serializes them and posts the packet on the shared channel.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;

	public class CQ_UpgradeItem : ICommand
	{
		private ulong itemHandle;

		private bool additionalBonus;

		private bool luckyday;

		private bool safety;

		private bool protect;

		public CQ_UpgradeItem(ulong itemHandle, bool minigameSuccess, bool luckyday, bool safety, bool protect)
		{
			this.itemHandle = itemHandle;
			// The minigameSuccess argument is stored in the additionalBonus field; the parameter
			// and the field hold the same flag.
			this.additionalBonus = minigameSuccess;
			this.luckyday = luckyday;
			this.safety = safety;
			this.protect = protect;
		}

		public string Description
		{
			get
			{
				// Only the handle and the bonus flag appear in this text; the luckyday, safety and
				// protect flags are left out.
				return string.Format("Item.CQ_UpgradeItem : {0}, {1}", this.itemHandle, this.additionalBonus);
			}
		}

		public void Execute()
		{
			// The ulong handle goes first, followed by four bools in a fixed order: bonus,
			// luckyday, safety, protect.
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.CQ_UpgradeItem);
			writer.Write<ulong>(this.itemHandle);
			writer.Write<bool>(this.additionalBonus);
			writer.Write<bool>(this.luckyday);
			writer.Write<bool>(this.safety);
			writer.Write<bool>(this.protect);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong itemHandle, bool minigameSuccess, bool luckyday, bool safety, bool protect)
		{
			CQ_UpgradeItem command = new CQ_UpgradeItem(itemHandle, minigameSuccess, luckyday, safety, protect);
			command.Execute();
		}
	}
}
