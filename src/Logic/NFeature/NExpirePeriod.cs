/*
 * Tracks items with a finite end time so they can be shown in order of expiry. Insert registers
 * qualifying items, Remove drops them, and the SortList property re-sorts lazily. It sorts by
 * endTime only when a change flag is set, and it records the earliest endTime in firstEndTime.
 * Items placed in Storage are mirrored in a second map so that Clear keeps them while discarding
 * everything else, and Static exposes one shared instance.
 */
using System;
using System.Collections.Generic;
using Swift.Infra;
using static Logic.NEvent.Static;
using b8 = System.Boolean;

namespace Logic.NFeature
{
    public class NExpirePeriod
    {
        public class ExpirePeriod
        {
            public enum Place
            {
                Inventory,
                Suit,
                PetDeck,
                Storage,
            }

            public class ExpireData
            {
                public Place place;
                public ulong itemNo;
                public DateTime endTime;
                public bool expireDelete;
                public string itemName;
            }

            /// <summary>
            /// Set by Insert and Remove and consumed by the SortList getter; while it is false, the
            /// getter returns the list as it stands.
            /// </summary>
            private bool changeData = false;
            public bool packetSendFlag = false;
            private Dictionary<ulong, ExpireData> tree = new Dictionary<ulong, ExpireData>();
            private Dictionary<ulong, ExpireData> storagetree = new Dictionary<ulong, ExpireData>();
            public List<ExpireData> sortList = new List<ExpireData>();
            public List<ulong> NotifyList = new List<ulong>();
            public List<ulong> ExpireNotifyList = new List<ulong>();
            public DateTime firstEndTime = DateTime.MinValue;
            public DateTime lastUpdateTime = DateTime.MinValue;

            /// <summary>
            /// Skips items with an infinite period or a nonzero TermDate, and skips an itemNo that
            /// is already tracked, so inserting the same item twice leaves one entry. The
            /// expireData built before these checks is discarded whenever one of them returns.
            /// </summary>
            public void Insert(Place place, Item item)
            {
                Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight = item.Base.Flyweight;

                ExpireData expireData = new ExpireData();
                expireData.place = place;
                expireData.itemNo = item.Base.ItemNo;
                expireData.endTime = DateTime.MinValue;
                expireData.expireDelete = flyweight.ExpirePeriodDelete;
                
                if (item.Period.IsInfinite == true)
                {
                    return;
                }

                if (0 != item.Period.TermDate)
                {
                    return;
                }

                expireData.endTime = item.Period.EndTime;

                b8 check = this.tree.ContainsKey(expireData.itemNo);
                if (true == check)
                {
                    return;
                }

                // The name is filled in only for entries that will actually be stored.
                GameOperate.OnExpirePeriodItemNameSetting(expireData, item);

                this.tree.Add(expireData.itemNo, expireData);
                this.sortList.Add(expireData);

                if (place == Place.Storage)
                {
                    b8 storageCheck = this.storagetree.ContainsKey(expireData.itemNo);
                    if (false == storageCheck)
                    {
                        this.storagetree.Add(expireData.itemNo, expireData);
                    }
                }
                this.changeData = true;
            }

            /// <summary>
            /// Unknown item numbers are ignored. firstEndTime is reset to DateTime.MinValue, and
            /// only a later SortList read that re-sorts sets it again.
            /// </summary>
            public void Remove(ulong itemNo)
            {
                ExpireData expireData = null;
                b8 check = this.tree.TryGetValue(itemNo, out expireData);
                if (false == check)
                {
                    return;
                }

                if (expireData.place == Place.Storage)
                {
                    this.storagetree.Remove(itemNo);
                }

                this.sortList.Remove(expireData);
                this.tree.Remove(itemNo);
                this.changeData = true;
                this.firstEndTime = DateTime.MinValue;
            }

            /// <summary>
            /// Drops every entry except those inserted from Storage: tree and sortList are emptied
            /// and then refilled from storagetree, so storage items survive a Clear. Both notify
            /// lists and packetSendFlag are reset as well.
            /// </summary>
            public void Clear()
            {
                this.sortList.Clear();
                this.tree.Clear();

                if (0 != this.storagetree.Count)
                {
                    var enumerator = this.storagetree.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        KeyValuePair<ulong, ExpireData> kv = enumerator.Current;
                        this.tree.Add(kv.Key, kv.Value);
                        this.sortList.Add(kv.Value);
                    }
                }
                
                this.NotifyList.Clear();
                this.ExpireNotifyList.Clear();
                this.packetSendFlag = false;
            }

            public List <ExpireData> SortList
            {
                get
                {
                    if (this.changeData == false)
                    {
                        return this.sortList;
                    }
                    
                    this.changeData = false;

                    // Sorts in ascending order of endTime. List.Sort is not stable, so entries
                    // with equal end times may change their relative order.
                    this.sortList.Sort(new LabelSort());

                    var enumerator = this.sortList.GetEnumerator();
                    // An empty list returns here and leaves firstEndTime unchanged.
                    if (false == enumerator.MoveNext())
                    {
                        return this.sortList;
                    }

                    ExpireData lt = enumerator.Current;
                    // After sorting, the head holds the earliest end time; for entries ending at
                    // 12:00, 09:00 and 15:00, firstEndTime becomes 09:00.
                    this.firstEndTime = lt.endTime;

                    return this.sortList;
                }
            }

            public class LabelSort : IComparer<ExpireData>
            {
                public int Compare(ExpireData left, ExpireData right)
                {
                    if (left.endTime < right.endTime)
                    {
                        return -1;
                    }
                    else if (left.endTime > right.endTime)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
        }

        public static class Static
        {
            private static ExpirePeriod expirePeriod = new ExpirePeriod();

            public static ExpirePeriod ExpirePeriod { get { return expirePeriod; } }
        }
    }
}
