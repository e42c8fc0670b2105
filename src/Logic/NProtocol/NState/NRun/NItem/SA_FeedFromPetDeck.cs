/*
 * Applies a pet feeding reply to a pet deck slot. It reads the slot index, a new pet level table
 * index and the experience. It then sets the pet's level entry and experience and reports the old
 * and new level entries in the event.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	class SA_FeedFromPetDeck : IPacket
	{
		public SA_FeedFromPetDeck() {}

		public uint Code { get { return Logic.NProtocol.NCode.Game.Item.SA_FeedFromPetDeck; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			const bool ok = true;
			using (var ack = new Code.Ack(reader))
			{ 
				if (false == ack.Success)
				{
					return;
				}
				
				var deserializeReturn = false;
				byte slotIndex;
				ushort levelFlyweightIndex;
				int exp;
				
				deserializeReturn = reader.Read(out slotIndex);
				deserializeReturn = reader.Read(out levelFlyweightIndex);
				deserializeReturn = reader.Read(out exp);
				Swift.Infra.Trace.Assert(ok == deserializeReturn);
				
				Logic.NFeature.NProperty.PetDeck.Slot slot = null;
				Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(slotIndex, out slot);
				Swift.Infra.Trace.Assert(null != slot);

				// The current level entry is captured before it is overwritten, so both the
				// comparison and the event can use it.
				var oldLevelFlyweight = slot.item.Pet.PetLevel;
				var newLevelFlyweight =
					Logic.NTable.NFlyweight.NItem.PetLevel.Static.Instance.Container.SearchIndex(levelFlyweightIndex);

				// A battler change is signaled only when the looked-up level entry differs from
				// the current one. Feeding that adds experience without a level change leaves the
				// battler alone.
				if (oldLevelFlyweight != newLevelFlyweight)
				{
					Logic.Static.Entity.User.Property.Battler.OnChanged();
				}
				slot.item.Pet.PetLevel = newLevelFlyweight;
				slot.item.Pet.PetExp = exp;

				Logic.NEvent.Static.GameItem.OnFeedFromPetDeck(
					slotIndex, slot.item, oldLevelFlyweight, newLevelFlyweight
				);
			}
		}
	}
}
