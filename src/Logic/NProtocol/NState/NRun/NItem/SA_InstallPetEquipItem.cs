/*
 * Installs an equipment item on the pet in a pet deck slot. The packet carries the slot index, an
 * item table index and a pet-equip level table index, and each is resolved and asserted non-null.
 * Both entries are set on the pet in one call, then a battler change is signaled and the event
 * reports the slot and the item entry.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	class SA_InstallPetEquipItem : IPacket
	{
		public SA_InstallPetEquipItem() {}

		public uint Code { get { return Logic.NProtocol.NCode.Game.Item.SA_InstallPetEquipItem; } }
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
				ushort itemFlyweightIndex;
				ushort levelFlyweightIndex;
				deserializeReturn = reader.Read(out slotIndex);
				deserializeReturn = reader.Read(out itemFlyweightIndex);
				deserializeReturn = reader.Read(out levelFlyweightIndex);
				Swift.Infra.Trace.Assert(OK == deserializeReturn);

				Logic.NFeature.NProperty.PetDeck.Slot slot = null;
				Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(slotIndex, out slot);
				Swift.Infra.Trace.Assert(null != slot);
				// The item entry is resolved through the item table's binary container, the same
				// lookup the quick slot handler uses.
				var itemFlyweight =
					Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(itemFlyweightIndex);
				Swift.Infra.Trace.Assert(null != itemFlyweight);
				var levelFlyweight =
					Logic.NTable.NFlyweight.NItem.PetEquipLevel.Static.Instance.Container.SearchIndex(levelFlyweightIndex);
				Swift.Infra.Trace.Assert(null != levelFlyweight);
				
				slot.item.Pet.SetEquipItem(itemFlyweight, levelFlyweight);

				// The battler change is signaled after the equipment is set.
				Logic.Static.Entity.User.Property.Battler.OnChanged();
				Logic.NEvent.Static.GameItem.OnInstallPetEquipItem(
					slotIndex, itemFlyweight
				);
			}
		}
	}
}
