/*
 * Models a character's inventory. It indexes the same Item objects three ways: by item number, by
 * package index, and by item flyweight, where Sort keeps a running stack total. Insert and Remove
 * keep all three indexes, the count of limited items and, for the current user's bag, the
 * expire-period tracker in step. Deserialize rebuilds the bag from a packet through Insert, so the
 * bag must be empty first. It then reads the restore data for the last dismantled item.
 */
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using System;
using Swift.Infra;
using Logic.NTable.NFlyweight.NBag;

namespace Logic.NFeature.NProperty
{
    public class Bag
    {
        #region Field
        private int size = 0;
        private int maxSize = 0;

        /// <summary>
        /// Number of items whose package place flyweight has Limit set; kept in step by Insert and
        /// Remove.
        /// </summary>
        private int numerableItemCount = 0;

        private Int64 money = 0;
        private Int64 goldleaf = 0;

        private Logic.NTable.NFlyweight.NBag.Bag.Flyweight flyweight = null;
        private Logic.NTable.NFlyweight.NPotential.PotentialGrade.BinaryFlyweight restoredPotentialGradeFlyweight = null;
        /// <summary>
        /// Item number of the last dismantled item; 0 means no restore data, which ends Deserialize
        /// early.
        /// </summary>
        private UInt64 restoredItemNo = 0;        

        /// <summary>
        /// All items by ItemNo; packageTree and sortTree index the same Item objects by package
        /// index and by flyweight.
        /// </summary>
        private Dictionary<UInt64, Item> itemTree = new Dictionary<UInt64, Item>();
        private Dictionary<UInt16, Package> packageTree = new Dictionary<UInt16, Package>();
        private Dictionary<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight, Sort> sortTree = new Dictionary<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight, Sort>();

        /// <summary>
        /// Cube flyweight index mapped to count for the last dismantle; cleared and refilled by
        /// Deserialize.
        /// </summary>
        private Dictionary<Int16,Int32> blackCubeRestoreTree = new Dictionary<Int16, Int32>();
        #endregion

        #region Constructor
        public Bag()
        {

        }
        #endregion

        #region Clear
        /// <summary>
        /// Empties the three item indexes and the limited-item count so Deserialize can run again.
        /// Money, sizes, the bag flyweight and the restore data are left as they are, and items are
        /// not removed from the expire-period tracker.
        /// </summary>
        public void Clear()
        {
            this.packageTree.Clear();
            this.itemTree.Clear();
            this.sortTree.Clear();
            this.numerableItemCount = 0;
        }
        #endregion

        #region Property
        public Int64 Money
        {
            get { return this.money; }
            set { this.money = value; }
        }
        public Int64 GoldLeaf
        {
            get { return this.goldleaf; }
            set { this.goldleaf = value; }
        }
        public int Size
        {
            get { return this.size; }
            set { this.size = value; }
        }
        public int MaxSize
        {
            get { return this.maxSize; }
            set { this.maxSize = value; }
        }
        public int NumerableItemCount
        {
            get { return this.numerableItemCount; }
        }
        public Logic.NTable.NFlyweight.NBag.Bag.Flyweight Flyweight
        {
            get { return this.flyweight; }
        }

        public Dictionary<UInt16, Package> PackageTree
        {
            get { return this.packageTree; }
        }
        public Dictionary<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight, Sort> SortTree
        {
            get { return this.sortTree; }
        }
        public Dictionary<UInt64, Item> ItemTree
        {
            get { return this.itemTree; }
        }

        public Dictionary<Int16, Int32> BlackCubeRestoreTree
        {
            get { return this.blackCubeRestoreTree; }
        }

        public Logic.NTable.NFlyweight.NPotential.PotentialGrade.BinaryFlyweight RestoredPotentialGradeFlyweight
        {
            get
            {
                return this.restoredPotentialGradeFlyweight;
            }
        }

        public UInt64 RestoredItemNo
        {
            get { return this.restoredItemNo; }
        }
        #endregion

        public void SetFlyweight(Logic.NTable.NFlyweight.NBag.Bag.Flyweight flyweight)
        {
            this.flyweight = flyweight;
        }
        /// <summary>
        /// Uses the indexer, so an unknown itemNo throws KeyNotFoundException.
        /// </summary>
        public Item GetItem(UInt64 itemNo)
        {
            return this.itemTree[itemNo];
        }

        #region Item Container Operation
        /// <summary>
        /// Adds the item to all three indexes. itemTree.Add runs first, so a duplicate ItemNo
        /// throws before the package or sort trees change. Package and Sort entries are created on
        /// first use.
        /// </summary>
        public void Insert(Item item)
        {
            //Item Tree
            this.itemTree.Add(item.Base.ItemNo, item);

            //Package Tree
            Package package;
            bool result = this.packageTree.TryGetValue( item.Base.Flyweight.Package.Index.Value, out package );
            if( false == result )
            {
                package = new Package(item.Base.Flyweight.Package.Index.Value);
                this.packageTree.Add(item.Base.Flyweight.Package.Index.Value, package);
            }

            package.ItemTree.Add(item.Base.ItemNo, item);

            //Sort Tree
            Sort sort = null;
            this.sortTree.TryGetValue(item.Base.Flyweight, out sort);
            if (null == sort)
            {
                sort = new Sort();
                this.sortTree.Add(item.Base.Flyweight, sort);
            }
            sort.Insert(item);

            //유한한 갯수 갱신
            if (true == item.Base.Flyweight.Package.Place.Flyweight.Limit.Value)
            {
                this.numerableItemCount++;
            }

            //insert companison operation
            if (Static.Entity.User != null && this == Static.Entity.User.Bag)
            {
                // Only the current user's own bag registers items for expiry tracking; other Bag
                // instances skip this.
                NExpirePeriod.Static.ExpirePeriod.Insert(NExpirePeriod.ExpirePeriod.Place.Inventory, item);
            }
        }
        /// <summary>
        /// Reverses Insert and returns the removed item. An unknown itemNo throws at the indexer
        /// before anything changes. Package and Sort entries stay in place even when they become
        /// empty.
        /// </summary>
        public Item Remove(UInt64 itemNo)
        {
            Item item = this.itemTree[itemNo];

            bool result = this.itemTree.Remove(itemNo);
            Trace.Assert(result == true);

            result = this.packageTree[item.Base.Flyweight.Package.Index.Value].ItemTree.Remove(item.Base.ItemNo);
            Trace.Assert(result == true);

            Sort sort = null;
            this.sortTree.TryGetValue(item.Base.Flyweight, out sort);
            Trace.Assert(null != sort);
            sort.Remove(item);

            //유한한 갯수 갱신
            if (true == item.Base.Flyweight.Package.Place.Flyweight.Limit.Value)
            {
                this.numerableItemCount--;
            }

            //remove companison operation
            if (Static.Entity.User != null && this == Static.Entity.User.Bag)
            {
                NExpirePeriod.Static.ExpirePeriod.Remove(itemNo);
            }

            return item;
        }
        #endregion

        #region Serialize/Deserialize
        /// <summary>
        /// Wire order: money, gold leaf, size, max size, item count, bag flyweight index, the
        /// items, then the dismantle restore block. The assert needs an empty packageTree, so a
        /// reused bag must be cleared first.
        /// </summary>
        public void Deserialize(Swift.Infra.IO.AReader reader)
        {
            bool result = true;

            Trace.Assert(0 == this.packageTree.Count);

            result = reader.Read(out this.money);
            result = reader.Read(out this.goldleaf);
            int size;
            result = reader.Read(out size);
            int maxsize;
            result = reader.Read(out maxsize);
            ushort ItemCount;
            result = reader.Read(out ItemCount);
            ushort flyweightIndex;
            result = reader.Read(out flyweightIndex);

            Trace.Assert(result == true);

            this.size = size;
            this.maxSize = maxsize;

            this.flyweight = Logic.NTable.NFlyweight.NBag.Bag.Static.Instance.Container.SearchIndex(flyweightIndex);
            if (null == this.flyweight)
            {
                // Reports the unknown index but carries on with a null flyweight and keeps reading
                // items.
                NSystem.Static.Trace.Fail("Wrong BagIndex : " + flyweightIndex);
            }

            //아이템 복원
            for (ushort i = 0; i < ItemCount; i++)
            {
                Item item = new Item(reader);
                // Loaded items are marked not new before Insert indexes them.
                item.IsNew = false;
                this.Insert(item);
            }

            //최종 해체된 아이템 정보(해체 결과 복원)
            this.blackCubeRestoreTree.Clear();

            UInt64 lastRemoveItemNo;
            result = reader.Read(out lastRemoveItemNo);
            this.restoredItemNo = lastRemoveItemNo;
            // No restore block follows an item number of 0; RestoredPotentialGradeFlyweight keeps
            // its earlier value.
            if( this.RestoredItemNo == 0 )
            {
                return;
            }
            short potentialGradeFlyweight;
            Int16 cubeFlyweightIndex;
            Int32 cubeCountArray;
            Int16 restoreCubeCount;
            result = reader.Read(out restoreCubeCount);
            // A zero cube count also stops before the grade index, so the grade is read only when
            // at least one cube pair was sent.
            if (restoreCubeCount == 0)
            {
                return;
            }
            for (Int32 i = 0; i < restoreCubeCount; i++)
            {
                result = reader.Read(out cubeFlyweightIndex);
                Trace.Assert(result == true);

                result = reader.Read(out cubeCountArray);
                Trace.Assert(result == true);

                // A repeated cube index in one packet makes Add throw.
                this.blackCubeRestoreTree.Add(cubeFlyweightIndex, cubeCountArray);
            }

            result = reader.Read(out potentialGradeFlyweight);
            // The signed short is cast to UInt16 for the lookup; for example, -1 becomes 65535.
            this.restoredPotentialGradeFlyweight = Logic.NTable.NFlyweight.NPotential.PotentialGrade.Static.Instance.IndexContainer[(UInt16)potentialGradeFlyweight];
        }

        /// <summary>
        /// Writes money, gold leaf, size and every item under an ItemTree block; max size and
        /// restore data are not written.
        /// </summary>
        public void Serialize(System.Xml.XmlWriter xmlWriter)
        {
            using (XmlFormatter xmlFormatter = new XmlFormatter(xmlWriter, this))
            {
                xmlFormatter.Write("Money", money);
                xmlFormatter.Write("GoldLeaf", goldleaf);
                xmlFormatter.Write("Size", size);

                using (XmlFormatter collection = new XmlFormatter(xmlWriter, "ItemTree"))
                    foreach (KeyValuePair<UInt64, Item> pair in this.itemTree)
                        pair.Value.Serialize(xmlWriter);
        }
}

        #endregion

        #region Sub Class
        /// <summary>
        /// Groups the items that share one flyweight and keeps their total stack count; for
        /// example, items with stacks 3 and 5 give StackCount 8 and ItemCount 2.
        /// </summary>
        public class Sort : System.Collections.IEnumerable
        {
            private int stackCount = 0;
            private List<Item> itemList = new List<Item>();

            #region Constructor
            public Sort()
            {

            }
            #endregion

            #region IEnumerable
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return ( this.itemList.GetEnumerator() );
            }
            #endregion

            #region Property
            /// <summary>
            ///  요청을 보낸 클라이언트의 캐릭터에 속한 인벤토리(가방)에 보관된 특정 아이템의 총 수.
            ///  아이템에 따라 스택이 1개 이거나 여러개 일 수 있습니다.
            /// </summary>
            public int StackCount
            {
                get { return this.stackCount; }
                set { this.stackCount = value; }
            }
            /// <summary>
            ///  요청을 보낸 클라이언트의 캐릭터에 속한 인벤토리(가방)에 보관된 특정 아이템의 개수. 가방안에 보관된 특정 아이템의 객체 갯수 입니다.
            ///  Sort에 들어있는 Flyweight가 Index인 아이템 객체 갯수를 리턴합니다.
            /// </summary>
            public int ItemCount
            {
                get { return this.itemList.Count; }
            }
            #endregion

            #region Operator Method
            public void Insert(Item item)
            {
                this.itemList.Add(item);
                this.stackCount += Item.GetStackCount( item );
            }
            /// <summary>
            /// Asserts the total can cover this item's stack before subtracting; List.Remove drops
            /// only the first matching entry.
            /// </summary>
            public void Remove(Item item)
            {
                Trace.Assert(this.StackCount >= Item.GetStackCount(item));
                this.stackCount -= Item.GetStackCount( item );
                this.itemList.Remove(item);
            }
            #endregion

            /// <summary>
            /// Public generic enumerator, so foreach over a Sort yields Item directly; the explicit
            /// non-generic one returns the same list enumerator.
            /// </summary>
            public IEnumerator<Item> GetEnumerator()
            {
                return ( this.itemList.GetEnumerator() );
            }

        }
        /// <summary>
        /// Items sharing one package index, with the package flyweight looked up once in the
        /// constructor.
        /// </summary>
        public class Package
        {
            #region Field
            private Logic.NTable.NFlyweight.NItem.Package.Flyweight flyweight = null;
            private Dictionary<UInt64, Logic.NFeature.Item> itemTree = new Dictionary<UInt64, Logic.NFeature.Item>();
            #endregion

            #region Constructor
            public Package( UInt16 index )
            {
                this.flyweight = Logic.NTable.NFlyweight.NItem.Package.Static.Instance.Container.SearchIndex(index);
            }
            #endregion

            #region Property
            public Logic.NTable.NFlyweight.NItem.Package.Flyweight Flyweight
            {
                get { return this.flyweight; }
            }
            public Dictionary<UInt64, Logic.NFeature.Item> ItemTree
            {
                get { return this.itemTree; }
            }
            #endregion
        }
        #endregion
    }
}
