/*
 * Handles the reply to a karma scissors use. On success it reads a result index, the item key, a
 * bind value, an owner account key and a karma scissors count. It finds the item in the bag first
 * and then in the equipped slots, overwrites the bind, count and owner fields, and raises the
 * success event with the result index. If no item is found, or the ack fails, the fail event is
 * raised instead.
 */
using Swift.Infra;


namespace Logic.NProtocol.NState.NRun.NItem
{
    class QA_UseKarmaScissors : IPacket
    {
        public QA_UseKarmaScissors() { }

        public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_UseKarmaScissors; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool if_true = true; bool if_bool_out;
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {                
                    Logic.NEvent.Static.GameItem.OnUseKarmaScissorsFail();
                    return;
                }

                // Result
                int resultIndex;
                if_bool_out = reader.Read(out resultIndex); 

                // The key arrives as a signed long and is cast to ulong for the lookups below.
                long key;
                if_bool_out = reader.Read(out key); 

                int bind;
                if_bool_out = reader.Read(out bind);

                long accountKey; 
                if_bool_out = reader.Read(out accountKey);

                int karmaScissors;
                if_bool_out = reader.Read(out karmaScissors);
                Trace.Assert(if_true == if_bool_out);

                Logic.NFeature.Item item;
                Logic.NFeature.NProperty.Suit.Slot slot;
                // The bag is checked before the slots here, the reverse of the equip handlers.
                // Because && short-circuits, the slot lookup runs only when the bag lookup misses.
                if ( false == Logic.Static.Entity.User.Bag.ItemTree.TryGetValue((ulong)key, out item) 
                  && Logic.Static.Entity.User.Property.Suit.SlotTree.TryGetValue((ulong)key, out slot)
                   )
                {
                    item = slot.Item;
                }

                // TryGetValue leaves item null on a miss, so a key found in neither collection
                // reaches this branch.
                if (null == item)
                {
                    Logic.NEvent.Static.GameItem.OnUseKarmaScissorsFail();
                    return;
                }

                item.Base.Bind = (Logic.NFeature.NItem.Base.EBind)bind;
                item.Base.KarmaScissorsCount = karmaScissors;
                // OwnerNo is set from the account key read from the packet.
                item.Base.OwnerNo = accountKey; 

                Logic.NEvent.Static.GameItem.OnUseKarmaScissors(item, resultIndex);
            }
        }
    }
}
