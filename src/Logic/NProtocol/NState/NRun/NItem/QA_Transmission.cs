/*
 * Applies the server's result for a transmission between items. On failure it raises the fail
 * event. On success it reads the item number, bind state, karma scissors count, a list of option
 * pairs applied as dynamic options, the valued flag, a potential grade, a second list of option
 * pairs applied as potential options, and an upgrade count, in that exact wire order. The item is
 * found among equipped slots or else in the bag. Base fields, both option sets, the grade and the
 * count-based flyweights are overwritten, then battler stats are refreshed for a worn item and the
 * success event is raised.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
    using Swift.Infra;

    using System.Collections.Generic;

    class QA_Transmission : IPacket
    {
        public QA_Transmission() { }

        public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_Transmission; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool if_true = true; bool if_bool_out;
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    Logic.NEvent.Static.GameItem.OnTransmissionFail();
                    return;
                }
                
                // Result
                ulong number; 
                // These locals are declared up front, but they are filled in stream order, and
                // that order must not change: valued and bufPotentialGrade come after the first
                // option list.
                int bind;
                int karmaScissors;
                int bufPotentialGrade;
                bool valued;
                if_bool_out = reader.Read(out number); 
                Trace.Assert(if_true == if_bool_out);

                if_bool_out = reader.Read(out bind);
                Trace.Assert(if_true == if_bool_out);

                if_bool_out = reader.Read(out karmaScissors); 
                Trace.Assert(if_true == if_bool_out);

                int bufPotentialOptionCnt; 
                if_bool_out = reader.Read(out bufPotentialOptionCnt); 
                Trace.Assert(if_true == if_bool_out);

                Dictionary<short, int> bufPotentialOptions = new Dictionary<short, int>();
                // The first list, prefixed buf, ends up as the item's dynamic options, not its
                // potential options.
                for (int ix = 0; ix < bufPotentialOptionCnt; ++ix)
                {
                    short option;
                    if_bool_out = reader.Read(out option);
                    Trace.Assert(if_true == if_bool_out);

                    int val;
                    if_bool_out = reader.Read(out val);
                    Trace.Assert(if_true == if_bool_out);

                    bufPotentialOptions.Add(option, val);
                }

                if_bool_out = reader.Read(out valued);
                Trace.Assert(if_true == if_bool_out);

                if_bool_out = reader.Read(out bufPotentialGrade);
                Trace.Assert(if_true == if_bool_out);

                int resultPotentialOptionCnt; 
                if_bool_out = reader.Read(out resultPotentialOptionCnt); 
                Trace.Assert(if_true == if_bool_out);

                // The second list becomes the potential options. Both lists are read fully before
                // the item is touched, so the whole payload is consumed even if the lookup below
                // fails.
                Dictionary<short, int> resultPotentialOptions = new Dictionary<short, int>();
                for (int ix = 0; ix < resultPotentialOptionCnt; ++ix)
                {
                    short optionkey;
                    if_bool_out = reader.Read(out optionkey);
                    Trace.Assert(if_true == if_bool_out);

                    int val;
                    if_bool_out = reader.Read(out val);
                    Trace.Assert(if_true == if_bool_out);

                    resultPotentialOptions.Add(optionkey, val);
                }

                // The count keys both the default and the cost flyweight lookups further down.
                int count; 
                if_bool_out = reader.Read(out count);
                Trace.Assert(if_true == if_bool_out);
                
                Logic.NFeature.Item item = null;
                bool stat_if_equipped = false;
                {
                    Logic.NFeature.NProperty.Suit.Slot slot;
                    // Equipped slots are searched before the bag. A hit sets stat_if_equipped,
                    // which gates the battler refresh at the end.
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

                Trace.Assert(false == (null == item));

                // The raw int from the wire is cast straight to EBind without range checking, so
                // any integer value is stored.
                item.Base.Bind = (Logic.NFeature.NItem.Base.EBind)bind;
                item.Base.KarmaScissorsCount = karmaScissors;

                // Equip
                item.Equip.ClearDynamicOption();
                foreach (KeyValuePair<short, int> optionValue in bufPotentialOptions)
                {
                    item.Equip.AddDynamicOption(optionValue.Key, optionValue.Value);
                }

                item.Equip.SetValued(valued);
                item.Equip.SetPotentialGrade(bufPotentialGrade);

                // The potential options are replaced the same way, after the grade is set.
                item.Equip.ClearPotentialOption();
                foreach (KeyValuePair<short, int> optionValue in resultPotentialOptions)
                {
                    item.Equip.AddPotentialOption(optionValue.Key, optionValue.Value);
                }

                // Count
                {
                    Logic.NTable.NFlyweight.NUpgrade.Default.BinaryFlyweight flyweight; 
                    // On a miss the assert fires and the default out value is still assigned to
                    // DefaultFlyweight.
                    if (false == item.Equip.Flyweight.DefaultTree.TryGetValue(count, out flyweight)) 
                    {
                        Trace.Assert(false);
                    }
                    item.Equip.Count = count;
                    item.Equip.DefaultFlyweight = flyweight;
                }

                // Cost
                {
                    Logic.NTable.NFlyweight.NUpgrade.Cost.Flyweight flyweight; 
                    // The cost flyweight comes from the base item's upgrade cost table, keyed by
                    // the same count.
                    if (false == item.Base.Flyweight.Equip.Upgrade.CostRef.Tree.TryGetValue(count, out flyweight)) 
                    {
                        Trace.Assert(false);
                    }
                    item.Equip.CostFlyweight = flyweight;
                }

                if (stat_if_equipped)
                {
                    Logic.Static.Entity.User.Property.Battler.OnChanged();
                }

                Logic.NEvent.Static.GameItem.OnTransmission(item);
            }
        }
    }
}
