/*
 * Works out which equipped items are shown when parts cover one another, and which set-item
 * effects stay visible. Each method first groups items by their parts flyweight. An item counts as
 * covered when any entry of its parts' DicAboveParts is itself a key in that grouping. The list
 * overload keeps only uncovered items, the view overload hides set bundles of covered items, and
 * the Suit overload does both on a Suit feature.
 */
using System;
using System.Collections.Generic;
using Logic.NFeature.NProperty;

namespace Logic.NPerform.NLogic.NProcess
{
    public static class Suit
    {
        /// <summary>
        /// Resets every bundle in setItemsTree to visible, then hides the bundles of each set item
        /// held by a covered item; suitList is only read. Set items with no bundle are ignored.
        /// Example: if item A has parts P1, P1's DicAboveParts lists P2, and item B has P2, then
        /// A's bundles are hidden and B's stay visible.
        /// </summary>
        public static void SyncViewSetItemsTree(List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight> suitList, Dictionary<Logic.NTable.NFlyweight.NItem.SetItems.BinaryFlyweight, Logic.NFeature.NProperty.Suit.ViewSetItemBundle> setItemsTree)
        {
            foreach (KeyValuePair<Logic.NTable.NFlyweight.NItem.SetItems.BinaryFlyweight, Logic.NFeature.NProperty.Suit.ViewSetItemBundle> i in setItemsTree)
            {
                // Every bundle starts visible, so an effect ends hidden only when this call hides
                // it again.
                i.Value.VisibleEffect = true;
            }

            Dictionary<Logic.NTable.NFlyweight.NItem.Parts.Flyweight, List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>> viewSuitTree = new Dictionary<Logic.NTable.NFlyweight.NItem.Parts.Flyweight, List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>>();

            foreach (Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight i in suitList)
            {
                // Items with no equip data, no parts, or parts marked invisible are left out of
                // the grouping.
                if (i.Equip.Null == true)
                    continue;

                if (i.Equip.Parts == null)
                    continue;

                if (i.Equip.Parts.Visible.Value == false)
                    continue;

                List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight> t;

                // Items sharing a parts flyweight land in one list, in the order they appear in
                // suitList.
                bool found = viewSuitTree.TryGetValue(i.Equip.Parts, out t);

                if (found == false)
                {
                    t = new List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>();
                    viewSuitTree.Add(i.Equip.Parts, t);
                }

                t.Add(i);
            }

            foreach (KeyValuePair<Logic.NTable.NFlyweight.NItem.Parts.Flyweight, List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>> i in viewSuitTree)
            {
                foreach (Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight j in i.Value)
                {
                    bool execute = true;

                    // One above-part present as a key in viewSuitTree is enough to mark the item
                    // covered, so the loop stops at the first match.
                    foreach (KeyValuePair<string, Logic.NTable.NFlyweight.NItem.Parts.Flyweight> k in j.Equip.Parts.DicAboveParts)
                    {
                        if (viewSuitTree.ContainsKey(k.Value) == true)
                        {
                            execute = false;
                            break;
                        }
                    }

                    // Here uncovered items keep execute true and are skipped. Only covered items
                    // reach the bundle update below.
                    if (execute == true)
                        continue;

                    foreach (Logic.NTable.NFlyweight.NItem.SetItems.BinaryFlyweight k in j.Equip.SetItemsList)
                    {
                        Logic.NFeature.NProperty.Suit.ViewSetItemBundle a;

                        bool found = setItemsTree.TryGetValue(k, out a);

                        if (found == true)
                            a.VisibleEffect = false;
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites suitList in place, keeping only grouped items that no item on a part above them
        /// covers. Items with no equip data, no parts or invisible parts are dropped as well. Items
        /// with the same parts end up adjacent. Example: [A on P1, B on P2], where P1's
        /// DicAboveParts lists P2, becomes [B].
        /// </summary>
        public static void SyncTree(List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight> suitList)
        {
            Dictionary<Logic.NTable.NFlyweight.NItem.Parts.Flyweight, List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>> viewSuitTree = new Dictionary<Logic.NTable.NFlyweight.NItem.Parts.Flyweight, List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>>();

            foreach (Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight i in suitList)
            {
                if (i.Equip.Null == true)
                    continue;

                if (i.Equip.Parts == null)
                    continue;

                if (i.Equip.Parts.Visible.Value == false)
                    continue;

                List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight> t;

                bool found = viewSuitTree.TryGetValue(i.Equip.Parts, out t);

                if (found == false)
                {
                    t = new List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>();
                    viewSuitTree.Add(i.Equip.Parts, t);
                }

                t.Add(i);
            }

            // The grouping above already holds every candidate item, so the list can be emptied
            // here and refilled from it. Clearing it before the grouping would lose the items.
            suitList.Clear();

            foreach (KeyValuePair<Logic.NTable.NFlyweight.NItem.Parts.Flyweight, List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>> i in viewSuitTree)
            {
                foreach (Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight j in i.Value)
                {
                    bool execute = true;

                    foreach (KeyValuePair<string, Logic.NTable.NFlyweight.NItem.Parts.Flyweight> k in j.Equip.Parts.DicAboveParts)
                    {
                        if (viewSuitTree.ContainsKey(k.Value) == true)
                        {
                            execute = false;
                            break;
                        }
                    }

                    // Covered items are not added back, so they disappear from the caller's list.
                    if (execute == false)
                        continue;

                    suitList.Add(j);
                }
            }
        }

        /// <summary>
        /// Works on a Suit feature. It resets every SetItemsTree bundle to visible, groups the
        /// SlotTree slots by their item's parts, rebuilds ViewList from uncovered slots and hides
        /// the set bundles of covered ones.
        /// </summary>
        public static void SyncTree(Logic.NFeature.NProperty.Suit suitFeature)
        {
            foreach (KeyValuePair<Logic.NTable.NFlyweight.NItem.SetItems.BinaryFlyweight, Logic.NFeature.NProperty.Suit.SetItemBundle> i in suitFeature.SetItemsTree)
            {
                i.Value.VisibleEffect = true;
            }

            Dictionary<Logic.NTable.NFlyweight.NItem.Parts.Flyweight, List<Logic.NFeature.NProperty.Suit.Slot>> viewSuitTree = new Dictionary<Logic.NTable.NFlyweight.NItem.Parts.Flyweight, List<Logic.NFeature.NProperty.Suit.Slot>>();

            foreach (KeyValuePair<UInt64, Logic.NFeature.NProperty.Suit.Slot> i in suitFeature.SlotTree)
            {
                Logic.NFeature.Item item = i.Value.Item;

                Logic.NTable.NFlyweight.NItem.Parts.Flyweight parts = i.Value.Item.Base.Flyweight.Equip.Parts;

                // Vehicle items are grouped whatever their parts' Visible flag or seal state.
                // Other items need visible parts and must not be sealed.
                if (item.Base.Flyweight.Vehicle.Null == false)
                {
                    List<Logic.NFeature.NProperty.Suit.Slot> t;

                    bool found = viewSuitTree.TryGetValue(parts, out t);

                    if (found == false)
                    {
                        t = new List<Logic.NFeature.NProperty.Suit.Slot>();
                        viewSuitTree.Add(parts, t);
                    }

                    t.Add(i.Value);
                }
                else
                {
                    if (item.Base.Flyweight.Equip.Parts.Visible.Value == false)
                        continue;

                    // An item with no Equip object counts as unsealed and is kept.
                    if (item.Equip != null && item.Equip.IsSealed == true)
                        continue;

                    List<Logic.NFeature.NProperty.Suit.Slot> t;

                    bool found = viewSuitTree.TryGetValue(parts, out t);

                    if (found == false)
                    {
                        t = new List<Logic.NFeature.NProperty.Suit.Slot>();
                        viewSuitTree.Add(parts, t);
                    }

                    t.Add(i.Value);
                }
            }

            suitFeature.ViewList.Clear();

            foreach (KeyValuePair<Logic.NTable.NFlyweight.NItem.Parts.Flyweight, List<Logic.NFeature.NProperty.Suit.Slot>> i in viewSuitTree)
            {
                foreach (Logic.NFeature.NProperty.Suit.Slot j in i.Value)
                {
                    Logic.NFeature.Item item = j.Item;

                    bool execute = true;

                    // The group key is the slot's parts, so this is the same covering check the
                    // list methods make per item.
                    foreach (KeyValuePair<string, Logic.NTable.NFlyweight.NItem.Parts.Flyweight> k in i.Key.DicAboveParts)
                    {
                        if (viewSuitTree.ContainsKey(k.Value) == true)
                        {
                            execute = false;
                            break;
                        }
                    }

                    // A covered slot hides the bundles of its item's set items and is then
                    // skipped, so it never enters ViewList.
                    if (execute == false)
                    {
                        foreach (Logic.NTable.NFlyweight.NItem.SetItems.BinaryFlyweight k in j.Item.Base.Flyweight.Equip.SetItemsList)
                        {
                            Logic.NFeature.NProperty.Suit.SetItemBundle a;

                            bool found = suitFeature.SetItemsTree.TryGetValue(k, out a);

                            if (found == true)
                                a.VisibleEffect = false;
                        }

                        continue;
                    }

                    suitFeature.ViewList.Add(j);
                }
            }
        }
    }
}
