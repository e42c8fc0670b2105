/*
 * Applies the server's confirmation of an item upgrade reset or an unseal to the local item. Both
 * handlers look the handle up first in the equipped suit slots and then in the bag, so an equipped
 * item wins over a bag entry with the same handle. Finding the item in a slot marks it as focused,
 * which triggers a battler refresh after the change. Each handler then raises its item event with
 * the changed item.
 */
using Swift.Infra;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NItem
{
    class QA_InitializeItemUpgrade : IPacket
    {
        public uint Code { get { return 268634150u; } }

        public void Execute(Reader reader)
        {
            const bool Validate = true;
            bool readValidate;

            using (Code.Ack code = new Code.Ack(reader))
            {
                if (!code.Success)
                    return;

                ulong ItemHandle;

                readValidate = reader.Read(out ItemHandle);

                Trace.Assert(Validate == readValidate);

                Logic.NFeature.Item item = null;

                bool isFocus = false;

                Logic.NFeature.NProperty.Suit.Slot slot;
                // A slot hit means the item is equipped, so the battler depends on it and is
                // refreshed after the change.
                if (Logic.Static.Entity.User.Property.Suit.SlotTree.TryGetValue(ItemHandle, out slot))
                {
                    isFocus = true;
                    item = slot.Item;
                }            

                // The bag lookup runs only when no slot matched, or when the matching slot's Item
                // is null.
                if (item == null)
                    Logic.Static.Entity.User.Bag.ItemTree.TryGetValue(ItemHandle, out item);
            
                Trace.Assert(null != item);
                Trace.Assert(null != item.Equip);
                // Upgrade reset expects an equipment item that is found and not sealed.
                Trace.Assert(false == item.Equip.IsSealed);

                Logic.NTable.NFlyweight.NUpgrade.Default.BinaryFlyweight defaultFlyweight;
                // Row 0 of the item's default upgrade table becomes the item's state after the
                // reset.
                if (!item.Equip.Flyweight.DefaultTree.TryGetValue(0, out defaultFlyweight))
                {
                    Trace.Assert(false);
                }

                // Count is set to 0 in the same step as the default flyweight is set to row 0.
                item.Equip.Count = 0;
                item.Equip.DefaultFlyweight = defaultFlyweight;

                Logic.NTable.NFlyweight.NUpgrade.Additional.BinaryFlyweight additionalFlyweight;
                if (!item.Equip.Flyweight.AdditionalTree.TryGetValue(0, out additionalFlyweight))
                {
                    Trace.Assert(false);
                }

                // SuccessCount is cleared along with Count, so both counters start from 0 after
                // the reset.
                item.Equip.SuccessCount = 0;
                
                // Only equipped items feed the battler, so items found in the bag skip OnChanged.
                if (isFocus)
                    Logic.Static.Entity.User.Property.Battler.OnChanged();
                
                Logic.NEvent.Static.GameItem.OnInitializeItemUpgrade(item);
            }
        }
    }

    class QA_Unseal : IPacket
    {
        public uint Code { get { return 268634163u; } }

        public void Execute(Reader reader)
        {
            const bool Validate = true;
            bool readValidate;

            using (Code.Ack code = new Code.Ack(reader))
            {
                if (!code.Success)
                    return;

                ulong ItemHandle;

                readValidate = reader.Read(out ItemHandle);

                Trace.Assert(Validate == readValidate);

                Logic.NFeature.Item item = null;

                bool isFocus = false;

                Logic.NFeature.NProperty.Suit.Slot slot;
                // Equipped slots are searched first, as in QA_InitializeItemUpgrade; a hit marks
                // the item for a battler refresh.
                if (Logic.Static.Entity.User.Property.Suit.SlotTree.TryGetValue(ItemHandle, out slot))
                {
                    isFocus = true;
                    item = slot.Item;
                }

                if (item == null)
                    Logic.Static.Entity.User.Bag.ItemTree.TryGetValue(ItemHandle, out item);

                Trace.Assert(null != item);

                // The flag is cleared before the battler refresh and the event, so both already
                // see the item as unsealed.
                item.Equip.IsSealed = false;

                if (isFocus)
                    Logic.Static.Entity.User.Property.Battler.OnChanged();

                Logic.NEvent.Static.GameItem.OnUnseal(item);
            }
        }
    }
}
