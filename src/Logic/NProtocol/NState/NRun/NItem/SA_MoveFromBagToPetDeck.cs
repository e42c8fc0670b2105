/*
 * Handles moving an item from the bag to a pet deck slot. On success it reads the target slot
 * index, finds the slot, and replaces its item's period with one deserialized from the rest of the
 * packet. No event is raised here.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	class SA_MoveFromBagToPetDeck : IPacket
	{
		public SA_MoveFromBagToPetDeck() {}

		public uint Code { get { return Logic.NProtocol.NCode.Game.Item.SA_MoveFromBagToPetDeck; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			const bool OK = true;
			using (var ack = new Code.Ack(reader))
			{
				if (false == ack.Success)
				{
					return;
				}

				var deserializeReturn = false;
				byte slotIndex;

				deserializeReturn = reader.Read(out slotIndex);
				
				Swift.Infra.Trace.Assert(OK == deserializeReturn);
				
				Logic.NFeature.NProperty.PetDeck.Slot slot = null;
				Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(slotIndex, out slot);
				Swift.Infra.Trace.Assert(null != slot);
				
				// Period consumes the reader after the slot index, so this read order must match
				// the packet.
				slot.item.Period = new Logic.NFeature.NItem.Period(reader);
			}
		}
	}
}
