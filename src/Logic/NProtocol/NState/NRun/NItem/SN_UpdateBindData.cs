/*
 * Updates an item's bind state and owner number from a server notice. It reads the item serial,
 * bind value and owner number, then looks the item up in the bag only, so an item outside the bag
 * is left unchanged.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	class SN_UpdateBindData : IPacket
	{
		public SN_UpdateBindData() {}

		public uint Code { get { return Logic.NProtocol.NCode.Game.Item.SN_UpdateBindData; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			using (var ack = new Code.Ack(reader))
			{
				if (false == ack.Success)
				{
					return;
				}
				var deserializeReturn = false;
				ulong itemSerial;
				deserializeReturn = reader.Read(out itemSerial);

				int bind;
				deserializeReturn = reader.Read(out bind);

				long ownerNo;
				deserializeReturn = reader.Read(out ownerNo);
				

				Logic.NFeature.Item item = null;
				
				if ( ! Logic.Static.Entity.User.Bag.ItemTree.TryGetValue(itemSerial, out item))
				{
					return;
				}

				// The int from the packet is cast directly to EBind, so it must match that enum's
				// values.
				item.Base.Bind = (Logic.NFeature.NItem.Base.EBind)bind;
				item.Base.OwnerNo = ownerNo;
			}
		}
	}
}
