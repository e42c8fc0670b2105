/*
 * Handles the buy reply: on failure it raises the buy-failed event, otherwise it reads the bought
 * item's table index and passes it to the buy event without changing local inventory.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	class SA_BuyItem : IPacket
	{
		public SA_BuyItem() {}

		public uint Code { get { return Logic.NProtocol.NCode.Game.Item.SA_BuyItem; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			const bool OK = true;
			using (var ack = new Code.Ack(reader))
			{
				if (false == ack.Success)
				{
					Logic.NEvent.Static.GameItem.OnBuyItemFail();
					return;
				}

				var deserializeReturn = false;
				ushort itemIndex;
				deserializeReturn = reader.Read(out itemIndex);
				Swift.Infra.Trace.Assert(OK == deserializeReturn);
				
				Logic.NEvent.Static.GameItem.OnBuyItem(itemIndex);
			}
		}
	}
}
