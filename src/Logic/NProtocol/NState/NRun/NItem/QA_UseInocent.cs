/*
 * Handles the reply to an innocent item use. On failure it raises the fail event. On success it
 * reads a count of dynamic option pairs and identifies the target item from the innocent item
 * popup held by the game object field, not from the packet. It then looks that item up among the
 * equipped slots and then the bag, replaces its dynamic options with the received pairs, and
 * raises the success event with the count.
 */
using Swift.Infra;

using  NGameObject.NObject;

namespace Logic.NProtocol.NState.NRun.NItem
{
    class QA_UseInocent : IPacket
    {
        public QA_UseInocent() { }

        public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_UseInocent; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool if_true = true; bool if_bool_out;
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    Logic.NEvent.Static.GameItem.OnInocentItemFail();
                    return;
                }

                // The target item number comes from field.InocentItemPopup.targetItem, so the
                // popup must still hold the item the request was made for.
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                
                // DynamicOptions
                int dynamicOptionCnt;
                // The pairs are read inside the loop below, after the item lookup, rather than
                // being buffered first.
                if_bool_out = reader.Read(out dynamicOptionCnt);
                Trace.Assert(if_true == if_bool_out);

                int opt, val;

                Logic.NFeature.Item item = null;
                {
                    Logic.NFeature.NProperty.Suit.Slot slot;
                    if( Logic.Static.Entity.User.Property.Suit.SlotTree.TryGetValue(field.InocentItemPopup.targetItem.Base.ItemNo, out slot) )
                    {
                        item = slot.Item;
                    }
                }

                if( null == item )
                {
                    Logic.Static.Entity.User.Bag.ItemTree.TryGetValue(field.InocentItemPopup.targetItem.Base.ItemNo, out item); 
                }
                Trace.Assert(false == (null == item));

                // Clearing before the loop makes the received set replace the old dynamic options.
                // A count of zero or less leaves the item with none.
                item.Equip.ClearDynamicOption();

                for (int it = 0; it < dynamicOptionCnt; it++)
                {
                    if_bool_out = reader.Read(out opt);
                    Trace.Assert(if_true == if_bool_out);
                    if_bool_out = reader.Read(out val);
                    Trace.Assert(if_true == if_bool_out);

                    // The option key arrives as an int and is narrowed to short. Values outside
                    // the short range wrap; for example, 32768 becomes -32768.
                    item.Equip.AddDynamicOption((short)opt, val);
                }

                Logic.NEvent.Static.GameItem.OnInocentItem(dynamicOptionCnt);                
            }
        }
    }
}
