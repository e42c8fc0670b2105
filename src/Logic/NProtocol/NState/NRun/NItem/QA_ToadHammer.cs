/*
 * Applies the server's result for a toad hammer use. On failure it raises the fail event. On
 * success it reads, in wire order, the item number, a potential grade, a count-prefixed list of
 * potential option pairs and a count value. It then finds the item among equipped slots or else in
 * the bag, marks it valued, sets the grade, and replaces its potential options. It re-resolves the
 * default and cost upgrade flyweights for the new count, refreshes battler stats if the item is
 * worn, and raises the success event.
 */
using Swift.Infra;

using System.Collections.Generic;

namespace Logic.NProtocol.NState.NRun.NItem
{
    class QA_ToadHammer : IPacket
    {
        public QA_ToadHammer() { }

        public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_ToadHammer; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool if_true = true; bool if_bool_out;
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    Logic.NEvent.Static.GameItem.OnToadHammerFail();
                    return;
                }

                // Result
                ulong number;
                if_bool_out = reader.Read(out number);
                Trace.Assert(if_true == if_bool_out);

                int potentialGrade;
                if_bool_out = reader.Read(out potentialGrade);
                Trace.Assert(if_true == if_bool_out);

                // PotentialOptions
                int resultPotentialOptionCnt;
                if_bool_out = reader.Read(out resultPotentialOptionCnt);
                Trace.Assert(if_true == if_bool_out);

                Dictionary<short, int> resultPotentialOptions = new Dictionary<short, int>();
                // Each entry is a short option key followed by an int value. Unlike the potential
                // stamp handler, Dictionary.Add here has no guard against a repeated key.
                for (int ix = 0; ix < resultPotentialOptionCnt; ++ix)
                {
                    short option;
                    if_bool_out = reader.Read(out option);
                    Trace.Assert(if_true == if_bool_out);

                    int value;
                    if_bool_out = reader.Read(out value);
                    Trace.Assert(if_true == if_bool_out);

                    resultPotentialOptions.Add(option, value);
                }

                // Count
                int count;
                // This count is the key used for both flyweight lookups below, so the two tables
                // must hold the same count values.
                if_bool_out = reader.Read(out count);
                Trace.Assert(if_true == if_bool_out);

                // Item
                Logic.NFeature.Item item = null;
                bool stat_if_equipped = false;
                {
                    Logic.NFeature.NProperty.Suit.Slot slot;
                    // Equipped slots take priority over the bag. stat_if_equipped records where
                    // the item came from so the battler refresh at the end runs only for worn
                    // items.
                    if (Logic.Static.Entity.User.Property.Suit.SlotTree.TryGetValue(number, out slot))
                    {
                        stat_if_equipped = true;
                        item = slot.Item;
                    }
                }

                if (null == item)
                {
                    Logic.Static.Entity.User.Bag.ItemTree.TryGetValue(number, out item);
                }

                // An item number that is in neither the slots nor the bag trips this assert.
                Trace.Assert(false == (null == item));


                // Equip
                item.Equip.SetValued(true);
                item.Equip.SetPotentialGrade(potentialGrade);

                // PotentialOption
                item.Equip.ClearPotentialOption();
                foreach (KeyValuePair<short, int> optionValue in resultPotentialOptions)
                {
                    item.Equip.AddPotentialOption(optionValue.Key, optionValue.Value);
                }

                // Count
                {
                    Logic.NTable.NFlyweight.NUpgrade.Default.BinaryFlyweight flyweight;
                    // DefaultTree is the item's own upgrade table, keyed by count. On a miss the
                    // assert fires and the out variable holds its default value, which is still
                    // assigned below.
                    if (false == item.Equip.Flyweight.DefaultTree.TryGetValue(count, out flyweight))
                    {
                        Trace.Assert(false);
                    }
                    // Count and DefaultFlyweight are set together so the stored count matches the
                    // flyweight describing it.
                    item.Equip.Count = count;
                    item.Equip.DefaultFlyweight = flyweight;
                }

                // Cost
                {
                    Logic.NTable.NFlyweight.NUpgrade.Cost.Flyweight flyweight;
                    // The cost table is reached through the item's base flyweight, not the equip
                    // flyweight, but it uses the same count key.
                    if (false == item.Base.Flyweight.Equip.Upgrade.CostRef.Tree.TryGetValue(count, out flyweight))
                    {
                        Trace.Assert(false);
                    }
                    item.Equip.CostFlyweight = flyweight;
                }

                // The stats refresh comes after every equip field is updated, so listeners see the
                // final grade, options and count.
                if (stat_if_equipped)
                {
                    Logic.Static.Entity.User.Property.Battler.OnChanged();
                }

                Logic.NEvent.Static.GameItem.OnToadHammer(item);
            }
        }
    }
}
