/*
 * Applies a period extension to the item in a pet deck slot. After the slot index, a new period is
 * deserialized from the rest of the reader, replaces the slot item's period, and is then reported
 * by the event.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	class SA_ExtendPeriodFromPetDeck : IPacket
	{
		public SA_ExtendPeriodFromPetDeck() {}

		public uint Code { get { return 268634137u; } }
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

				// Period reads its own fields from the reader, so it must be constructed after
				// slotIndex has been read.
				slot.item.Period = new Logic.NFeature.NItem.Period(reader);
				
				Logic.NEvent.Static.GameItem.OnExtendPeriodFromPetDeck(
					slotIndex, slot.item
				);
			}
		}
	}
}
