/*
 * Applies a pet equipment upgrade. It reads the slot index and a new pet-equip level table index,
 * gives the slot's pet the new level entry, and passes both the old and new entries to the event.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	class SA_UpgradePetEquipItem : IPacket
	{
		public SA_UpgradePetEquipItem() {}

		public uint Code { get { return Logic.NProtocol.NCode.Game.Item.SA_UpgradePetEquipItem; } }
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
				ushort levelFlyweightIndex;
				deserializeReturn = reader.Read(out slotIndex);
				deserializeReturn = reader.Read(out levelFlyweightIndex);
				Swift.Infra.Trace.Assert(OK == deserializeReturn);

				Logic.NFeature.NProperty.PetDeck.Slot slot = null;
				Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(slotIndex, out slot);
				Swift.Infra.Trace.Assert(null != slot);
				// The current level is read before SetEquipItemLevel so the event can report what
				// it was.
				var oldFlyweightLevel = slot.item.Pet.EquipItemLevel;
				var newFlyweightLevel =
					Logic.NTable.NFlyweight.NItem.PetEquipLevel.Static.Instance.Container.SearchIndex(
						levelFlyweightIndex);
				
				slot.item.Pet.SetEquipItemLevel(newFlyweightLevel);

				Logic.NEvent.Static.GameItem.OnUpgradePetEquipItem(
					slotIndex, slot.item, oldFlyweightLevel, newFlyweightLevel
				);
				// Unlike the install handler, the battler change is signaled after the event has
				// already been raised.
				Logic.Static.Entity.User.Property.Battler.OnChanged();
			}
		}
	}
}
