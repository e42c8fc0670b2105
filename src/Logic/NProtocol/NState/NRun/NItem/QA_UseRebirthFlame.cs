/*
 * Handles the reply to a rebirth flame use. On success it reads a result index, an item key and a
 * karma scissors count. It finds the item in the bag first and then in the equipped slots, updates
 * only its karma scissors count, and raises the success event with the result index. If no item is
 * found, or the ack fails, the fail event is raised instead.
 */
using Swift.Infra;

namespace Logic.NProtocol.NState.NRun.NItem
{
    internal class QA_UseRebirthFlame : IPacket
    {
        public QA_UseRebirthFlame() { }

        public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_UseRebirthFlame; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool if_true = true; bool if_bool_out;
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    Logic.NEvent.Static.GameItem.OnUseRebirthFlameFail();
                    return;
                }

                // Result
                int resultIndex;
                if_bool_out = reader.Read(out resultIndex);

                long key;
                if_bool_out = reader.Read(out key);

                int karmaScissors;
                if_bool_out = reader.Read(out karmaScissors);
                Trace.Assert(if_true == if_bool_out);

                Logic.NFeature.Item item;
                Logic.NFeature.NProperty.Suit.Slot slot;
                // The bag is checked first. Because && short-circuits, the slot lookup runs only
                // when the bag misses, and the signed key is cast to ulong for both lookups.
                if (false == Logic.Static.Entity.User.Bag.ItemTree.TryGetValue((ulong)key, out item) 
                    && Logic.Static.Entity.User.Property.Suit.SlotTree.TryGetValue((ulong)key, out slot)
                    )
                {
                    item = slot.Item;
                }

                // A key in neither collection leaves item null from the failed TryGetValue, so
                // this returns through the fail event.
                if (null == item)
                {
                    Logic.NEvent.Static.GameItem.OnUseRebirthFlameFail();
                    return;
                }

                // Only the karma scissors count changes. Bind and owner are not part of this
                // payload, unlike the karma scissors handler.
                item.Base.KarmaScissorsCount = karmaScissors;

                Logic.NEvent.Static.GameItem.OnUseRebirthFlame(item, resultIndex);
            }
        }
    }
}
