/*
 * Handles the sell reply, which carries only a status: it raises the sell-failed event on failure
 * and the sell event otherwise, without changing local state.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	class SA_SellItems : IPacket
	{
		public SA_SellItems() {}

		public uint Code { get { return Logic.NProtocol.NCode.Game.Item.SA_SellItems; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			using (var ack = new Code.Ack(reader))
			{
				if (false == ack.Success)
				{
					Logic.NEvent.Static.GameItem.OnSellItemsFail();
					return;
				}

				Logic.NEvent.Static.GameItem.OnSellItems();
			}
		}
	}
}
