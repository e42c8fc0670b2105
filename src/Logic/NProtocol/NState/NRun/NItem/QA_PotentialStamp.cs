/*
 * Applies the server's reply to a potential stamp request. On failure it raises the stamp-fail
 * event and reads nothing more. On success it reads the item number and a count-prefixed list of
 * option key and value pairs. It then finds the item, first in the equipped suit slots and then in
 * the bag, replaces its potential options with the received set, and raises the success event with
 * that item. Each Reader.Read result is checked against true with Trace.Assert.
 */
using Swift.Infra;

using System.Collections.Generic;

namespace Logic.NProtocol.NState.NRun.NItem
{
    class QA_PotentialStamp : IPacket
    {
        public QA_PotentialStamp()
        {
        }

        public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_PotentialStamp; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool if_true = true; bool if_bool_out;
            // The ack is built from the reader before any payload field, and the payload is parsed
            // only when Success is true.
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    Logic.NEvent.Static.GameItem.OnPotentialStampFail();
                    return;
                }
                ulong number; 
                if_bool_out = reader.Read(out number);
                Trace.Assert(if_true == if_bool_out);

                // The count drives the pair loop. For zero or a negative value no pairs are read
                // and the item ends up with no potential options.
                int potentialOptionCount; 
                if_bool_out = reader.Read(out potentialOptionCount); 
                Trace.Assert(if_true == if_bool_out);

                Dictionary<short, int> tableKeyValue = new Dictionary<short, int>();

                for (int it = 0; it < potentialOptionCount; it++)
                {
                    short tableKeyValuesDB2;
                    int itx1; 
                    if_bool_out = reader.Read(out tableKeyValuesDB2); 
                    Trace.Assert(if_true == if_bool_out); 

                    if_bool_out = reader.Read(out itx1); 
                    Trace.Assert(if_true == if_bool_out);

                    // Dictionary.Add throws on a repeated key, and the empty catch drops that
                    // pair, so the first value wins. For example, pairs (3,10) then (3,20) leave
                    // key 3 mapped to 10.
                    try
                    {
                        tableKeyValue.Add(tableKeyValuesDB2, itx1);
                    }
                    catch
                    {
                    }
                }

                Logic.NFeature.Item item = null; 
                bool stat_if_equipped = false;
                {
                    Logic.NFeature.NProperty.Suit.Slot slot; 
                    // Equipped slots are searched before the bag. A hit also sets
                    // stat_if_equipped, so the battler stats are refreshed only for worn items.
                    if (Logic.Static.Entity.User.Property.Suit.SlotTree.TryGetValue(number, out slot))
                    {
                        stat_if_equipped = true; 
                        item = slot.Item; 
                    }
                }
                if (null == item)
                {
                    // Bag fallback. If neither collection holds the number, item stays null and
                    // the assert below fires.
                    Logic.Static.Entity.User.Bag.ItemTree.TryGetValue(number, out item); 
                }
                Trace.Assert(false == (null == item)); 

                if (stat_if_equipped)
                {
                    Logic.Static.Entity.User.Property.Battler.OnChanged();
                }

                // Clearing first makes the received list replace the old options instead of
                // merging with them.
                item.Equip.ClearPotentialOption();
                foreach (KeyValuePair<short, int> keyValue in tableKeyValue)
                {
                    item.Equip.AddPotentialOption(keyValue.Key, keyValue.Value); 
                }

                Logic.NEvent.Static.GameItem.OnPotentialStamp(item);
            }
        }
    }
}
