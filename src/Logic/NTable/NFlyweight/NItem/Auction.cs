/*
 * Loads the Auction sheet, where each row gives a category Code and Order plus one three-level
 * sub-category with its item listings. Rows that share a Code are folded into one root row, whose
 * SubCategoryTree is keyed by the three level orders packed into an int. The roots are then
 * written to a binary stream. The reader rebuilds them as BinaryFlyweight objects in
 * BinaryContainer, indexed by Code and by Order. Item references travel as 16-bit item indexes and
 * are looked up in the Item table only when first read.
 */
namespace Logic.NTable.NFlyweight.NItem
{
    public class Auction
    {
        [Swift.Infra.NFlyweight.Flyweight("Auction")]
        public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
        {
            public Swift.Infra.NFlyweight.Text Code;
            public Swift.Infra.NFlyweight.Integer Order;
            /// <summary>
            /// Parsed from this row's own columns; OnAfterValidate later places it in the tree of
            /// the root row for this Code.
            /// </summary>
            public Auction.Flyweight.TSubCategory SubCategory;
            /// <summary>
            /// Filled only in OnAfterValidate. Each key is First.Order &lt;&lt; 16 | Second.Order
            /// &lt;&lt; 8 | Third.Order, and each value is one row's SubCategory. Entries are added
            /// only to the row that was first registered under a Code.
            /// </summary>
            public System.Collections.Generic.Dictionary<int, Auction.Flyweight.TSubCategory> SubCategoryTree;

            public Flyweight()
            {
                Code = new Swift.Infra.NFlyweight.Text("Code", this);
                Order = new Swift.Infra.NFlyweight.Integer("Order", this);
                SubCategory = new Auction.Flyweight.TSubCategory("SubCategory", this);
                SubCategoryTree = new System.Collections.Generic.Dictionary<int, Auction.Flyweight.TSubCategory>();
            }

            /// <summary>
            /// Groups the three level labels of one row with the items listed under them. The three
            /// levels have the same shape and differ only in which bits of the packed key they
            /// fill.
            /// </summary>
            public class TSubCategory : Swift.Infra.NFlyweight.SubFlyweight
            {
                public Auction.Flyweight.TSubCategory.TFirst First;
                public Auction.Flyweight.TSubCategory.TSecond Second;
                public Auction.Flyweight.TSubCategory.TThird Third;
                /// <summary>
                /// Collection bound to the Item column group; each element is one listed item with
                /// its start and end time.
                /// </summary>
                public Swift.Infra.NFlyweight.Elements<Auction.Flyweight.TSubCategory.TItem> Item;

                public TSubCategory(string name, Swift.Infra.NFlyweight.AFlyweight flyweight) : base(name, flyweight)
                {
                    First = new Auction.Flyweight.TSubCategory.TFirst("First", this);
                    Second = new Auction.Flyweight.TSubCategory.TSecond("Second", this);
                    Third = new Auction.Flyweight.TSubCategory.TThird("Third", this);
                    this.Item = new Swift.Infra.NFlyweight.Elements<Auction.Flyweight.TSubCategory.TItem>("Item", this);
                }

                public class TFirst : Swift.Infra.NFlyweight.SubFlyweight
                {
                    public Swift.Infra.NFlyweight.Text Code;
                    public Swift.Infra.NFlyweight.Integer Order;
                    public bool Show;

                    public TFirst(string name, Swift.Infra.NFlyweight.AFlyweight flyweight) : base(name, flyweight)
                    {
                        Code = new Swift.Infra.NFlyweight.Text("Code", this);
                        // An empty Code is the signal OnAfterValidate uses to turn Show off for
                        // this level.
                        Code.SetDefault(string.Empty);
                        Order = new Swift.Infra.NFlyweight.Integer("Order", this);
                        // The bounds 0 to 255 keep each level's order within eight bits, so the
                        // three orders can share one int key without overlapping.
                        Order.SetMin(0);
                        Order.SetMax(255);
                        Order.SetDefault(0);
                        // Visible by default; only OnAfterValidate clears this flag, and only when
                        // Code is empty.
                        Show = true;
                    }
                }

                /// <summary>
                /// Same columns, bounds and defaults as TFirst; this level supplies bits 8 to 15 of
                /// the tree key.
                /// </summary>
                public class TSecond : Swift.Infra.NFlyweight.SubFlyweight
                {
                    public Swift.Infra.NFlyweight.Text Code;
                    public Swift.Infra.NFlyweight.Integer Order;
                    public bool Show;

                    public TSecond(string name, Swift.Infra.NFlyweight.AFlyweight flyweight) : base(name, flyweight)
                    {
                        Code = new Swift.Infra.NFlyweight.Text("Code", this);
                        Code.SetDefault(string.Empty);
                        Order = new Swift.Infra.NFlyweight.Integer("Order", this);
                        Order.SetMin(0);
                        Order.SetMax(255);
                        Order.SetDefault(0);
                        Show = true;
                    }
                }

                /// <summary>
                /// Same columns, bounds and defaults as TFirst; this level supplies the lowest
                /// eight bits of the tree key.
                /// </summary>
                public class TThird : Swift.Infra.NFlyweight.SubFlyweight
                {
                    public Swift.Infra.NFlyweight.Text Code;
                    public Swift.Infra.NFlyweight.Integer Order;
                    public bool Show;

                    public TThird(string name, Swift.Infra.NFlyweight.AFlyweight flyweight) : base(name, flyweight)
                    {
                        Code = new Swift.Infra.NFlyweight.Text("Code", this);
                        Code.SetDefault(string.Empty);
                        Order = new Swift.Infra.NFlyweight.Integer("Order", this);
                        Order.SetMin(0);
                        Order.SetMax(255);
                        Order.SetDefault(0);
                        Show = true;
                    }
                }

                /// <summary>
                /// One listed item: a code reference into the Item table plus the start and end of
                /// its listing.
                /// </summary>
                public class TItem : Swift.Infra.NFlyweight.AElement
                {
                    public Swift.Infra.NFlyweight.CodeRef<Item.Flyweight> ItemCode;
                    /// <summary>
                    /// Cache for the Code property; it stays null until a lookup returns an item.
                    /// </summary>
                    private Item.BinaryFlyweight item;
                    public Swift.Infra.NFlyweight.DateTime StartTime;
                    public Swift.Infra.NFlyweight.DateTime EndTime;

                    public Item.BinaryFlyweight Code
                    {
                        get
                        {
                            // On first access, finds the item by its code text in the Item table's
                            // binary container and keeps it. If the lookup returns null, the next
                            // access searches again, so that container must be filled before this
                            // is read.
                            if (item == null)
                            {
                                item = global::Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode(ItemCode.Value);
                            }

                            return item;
                        }
                    }

                    public TItem()
                    {
                        // The field is ItemCode, but it binds to the column named Code.
                        ItemCode = new Swift.Infra.NFlyweight.CodeRef<Item.Flyweight>("Code", this);
                        StartTime = new Swift.Infra.NFlyweight.DateTime("StartTime", this);
                        EndTime = new Swift.Infra.NFlyweight.DateTime("EndTime", this);
                        // Both times fall back to DateTime.MinValue when the row gives none.
                        StartTime.SetDefault(System.DateTime.MinValue);
                        EndTime.SetDefault(System.DateTime.MinValue);
                    }
                }
            }
        }

        /// <summary>
        /// Hook object handed to the Static facade; only OnAfterValidate does any work.
        /// </summary>
        private class Extend : Swift.Infra.NFlyweight.IExtend
        {
            public Extend()
            {
            }

            public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
            {
            }

            public void OnAfterLink()
            {
            }

            /// <summary>
            /// Visits every loaded row and merges it into the root for its Code. A second row whose
            /// three orders repeat a key already under that root is rejected.
            /// </summary>
            public void OnAfterValidate()
            {
                foreach (Swift.Infra.NFlyweight.AFlyweight flyweight in Auction.Static.Instance.Container)
                {
                    Auction.Flyweight found = flyweight as Auction.Flyweight;
                    // Shift binds tighter than |, so each order lands in its own byte. For orders
                    // 2, 3 and 1 the key is 131072 | 768 | 1 = 131841.
                    int key = found.SubCategory.First.Order.Value << 16 | found.SubCategory.Second.Order.Value << 8 | found.SubCategory.Third.Order.Value;

                    // A level with an empty Code is hidden, but its Order still counts in the key.
                    if (string.Empty.Equals(found.SubCategory.First.Code.Value)) found.SubCategory.First.Show = false;
                    if (string.Empty.Equals(found.SubCategory.Second.Code.Value)) found.SubCategory.Second.Show = false;
                    if (string.Empty.Equals(found.SubCategory.Third.Code.Value)) found.SubCategory.Third.Show = false;

                    // The null branch below runs when nothing matches this Code yet. It then
                    // inserts the row under that Code, so later rows with the same Code take the
                    // else branch.
                    Auction.Flyweight exists = Auction.Static.Instance.Container.SearchCode(found.Code.Value);

                    if (exists == null)
                    {
                        // The first row for a Code becomes the root: its own sub-category seeds
                        // its tree, it joins RootList, which the Serializer writes, and it is
                        // indexed by Code and by Order.
                        found.SubCategoryTree.Add(key, found.SubCategory);
                        Auction.Static.Instance.RootList.Add(found);
                        Auction.Static.Instance.Container.Insert(found.Code.Value, flyweight);
                        Auction.Static.Instance.Container.Insert(found.Order.Value, flyweight);
                    }
                    else
                    {
                        // Two rows with the same Code and the same three orders would produce the
                        // same key; the clash is reported through ValidateFail instead of being
                        // added.
                        if (exists.SubCategoryTree.ContainsKey(key))
                        {
                            Swift.Infra.NSheet.Static.Error.ValidateFail(string.Format("Exist Action SubCategory {0} : {1} / {2} / {3}",
                                                                                        found.Code.Value,
                                                                                        found.SubCategory.First.Order.Value,
                                                                                        found.SubCategory.Second.Order.Value,
                                                                                        found.SubCategory.Third.Order.Value));
                        }
                        else
                        {
                            // Merges this row's sub-category into the root's tree. The row itself
                            // does not join RootList, so only its sub-category reaches the binary
                            // output.
                            exists.SubCategoryTree.Add(key, found.SubCategory);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Runtime form of one merged root, rebuilt from the binary stream by
        /// Serializer.Deserialize. It holds plain values instead of column objects.
        /// </summary>
        public class BinaryFlyweight
        {
            public string Code;
            public int Order;
            /// <summary>
            /// Same packed keys as Flyweight.SubCategoryTree, read back exactly as they were
            /// written.
            /// </summary>
            public System.Collections.Generic.Dictionary<int, Auction.BinaryFlyweight.TSubCategory> SubCategoryTree = new System.Collections.Generic.Dictionary<int, Auction.BinaryFlyweight.TSubCategory>();

            public class TSubCategory
            {
                public Auction.BinaryFlyweight.TSubCategory.TFirst First = new Auction.BinaryFlyweight.TSubCategory.TFirst();
                public Auction.BinaryFlyweight.TSubCategory.TSecond Second = new Auction.BinaryFlyweight.TSubCategory.TSecond();
                public Auction.BinaryFlyweight.TSubCategory.TThird Third = new Auction.BinaryFlyweight.TSubCategory.TThird();
                public System.Collections.Generic.List<Auction.BinaryFlyweight.TSubCategory.TItem> Item = new System.Collections.Generic.List<Auction.BinaryFlyweight.TSubCategory.TItem>();

                /// <summary>
                /// The write order must match Deserialize: First, Second, Third, then an int item
                /// count, then each item.
                /// </summary>
                public static void Serialize(Auction.Flyweight.TSubCategory flyweight, Swift.Infra.IO.AWriter writer)
                {
                    Auction.BinaryFlyweight.TSubCategory.TFirst.Serialize(flyweight.First, writer);
                    Auction.BinaryFlyweight.TSubCategory.TSecond.Serialize(flyweight.Second, writer);
                    Auction.BinaryFlyweight.TSubCategory.TThird.Serialize(flyweight.Third, writer);
                    // The count goes first so the reader knows how many items follow; an empty
                    // list writes only 0.
                    int Item = flyweight.Item.Count;
                    writer.Write(Item);
                    foreach (var item in flyweight.Item)
                    {
                        Auction.BinaryFlyweight.TSubCategory.TItem.Serialize(item, writer);
                    }
                }

                /// <summary>
                /// First, Second and Third already exist from field initialisers, so they are
                /// filled in place; items are appended to the list.
                /// </summary>
                public static void Deserialize(Auction.BinaryFlyweight.TSubCategory flyweight, Swift.Infra.IO.AReader reader)
                {
                    Auction.BinaryFlyweight.TSubCategory.TFirst.Deserialize(flyweight.First, reader);
                    Auction.BinaryFlyweight.TSubCategory.TSecond.Deserialize(flyweight.Second, reader);
                    Auction.BinaryFlyweight.TSubCategory.TThird.Deserialize(flyweight.Third, reader);
                    int Item;
                    reader.Read(out Item);
                    for (int i = 0; i < Item; ++i)
                    {
                        Auction.BinaryFlyweight.TSubCategory.TItem child = new Auction.BinaryFlyweight.TSubCategory.TItem();
                        Auction.BinaryFlyweight.TSubCategory.TItem.Deserialize(child, reader);
                        flyweight.Item.Add(child);
                    }
                }

                public class TFirst
                {
                    public string Code;
                    public int Order;
                    public bool Show;

                    /// <summary>
                    /// Writes Code, then Order as an int, then Show, which is the order Deserialize
                    /// reads them in.
                    /// </summary>
                    public static void Serialize(Auction.Flyweight.TSubCategory.TFirst flyweight, Swift.Infra.IO.AWriter writer)
                    {
                        string Code = flyweight.Code.Value;
                        int Order = flyweight.Order.Value;
                        bool Show = flyweight.Show;
                        writer.Write(Code);
                        writer.Write(Order);
                        writer.Write(Show);
                    }

                    public static void Deserialize(Auction.BinaryFlyweight.TSubCategory.TFirst flyweight, Swift.Infra.IO.AReader reader)
                    {
                        string Code;
                        reader.Read(out Code);
                        int Order;
                        reader.Read(out Order);
                        bool Show;
                        reader.Read(out Show);
                        flyweight.Code = Code;
                        flyweight.Order = Order;
                        flyweight.Show = Show;
                    }
                }

                public class TSecond
                {
                    public string Code;
                    public int Order;
                    public bool Show;

                    /// <summary>
                    /// Same three-field format as TFirst.
                    /// </summary>
                    public static void Serialize(Auction.Flyweight.TSubCategory.TSecond flyweight, Swift.Infra.IO.AWriter writer)
                    {
                        string Code = flyweight.Code.Value;
                        int Order = flyweight.Order.Value;
                        bool Show = flyweight.Show;
                        writer.Write(Code);
                        writer.Write(Order);
                        writer.Write(Show);
                    }

                    public static void Deserialize(Auction.BinaryFlyweight.TSubCategory.TSecond flyweight, Swift.Infra.IO.AReader reader)
                    {
                        string Code;
                        reader.Read(out Code);
                        int Order;
                        reader.Read(out Order);
                        bool Show;
                        reader.Read(out Show);
                        flyweight.Code = Code;
                        flyweight.Order = Order;
                        flyweight.Show = Show;
                    }
                }

                public class TThird
                {
                    public string Code;
                    public int Order;
                    public bool Show;

                    /// <summary>
                    /// Same three-field format as TFirst.
                    /// </summary>
                    public static void Serialize(Auction.Flyweight.TSubCategory.TThird flyweight, Swift.Infra.IO.AWriter writer)
                    {
                        string Code = flyweight.Code.Value;
                        int Order = flyweight.Order.Value;
                        bool Show = flyweight.Show;
                        writer.Write(Code);
                        writer.Write(Order);
                        writer.Write(Show);
                    }

                    public static void Deserialize(Auction.BinaryFlyweight.TSubCategory.TThird flyweight, Swift.Infra.IO.AReader reader)
                    {
                        string Code;
                        reader.Read(out Code);
                        int Order;
                        reader.Read(out Order);
                        bool Show;
                        reader.Read(out Show);
                        flyweight.Code = Code;
                        flyweight.Order = Order;
                        flyweight.Show = Show;
                    }
                }

                public class TItem
                {
                    /// <summary>
                    /// Index of the item in the Item table as read from the stream. Serialize
                    /// writes 0 when the item reference did not resolve.
                    /// </summary>
                    private ushort ItemIndex;
                    private Item.BinaryFlyweight item;
                    private System.DateTime StartTime;
                    private System.DateTime EndTime;

                    public Item.BinaryFlyweight Code
                    {
                        get
                        {
                            // Looks the item up by index rather than by code text on first access,
                            // and caches it; a null result is searched again next time.
                            if (item == null)
                            {
                                item = global::Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(ItemIndex);
                            }

                            return item;
                        }
                    }

                    public System.DateTime GetStartTime()
                    {
                        return StartTime;
                    }

                    public System.DateTime GetEndTime()
                    {
                        return EndTime;
                    }

                    public static void Serialize(Auction.Flyweight.TSubCategory.TItem flyweight, Swift.Infra.IO.AWriter writer)
                    {
                        // An unresolved reference is written as 0; otherwise the referenced item's
                        // Index value is stored, so each listing needs only two bytes for its
                        // item.
                        ushort ItemCode = flyweight.ItemCode.Flyweight == null ? (ushort)0 : flyweight.ItemCode.Flyweight.Index.Value;
                        System.DateTime StartTime = flyweight.StartTime.Value;
                        System.DateTime EndTime = flyweight.EndTime.Value;
                        // Index, start time, end time: Deserialize reads them in the same order.
                        writer.Write(ItemCode);
                        writer.Write(StartTime);
                        writer.Write(EndTime);
                    }

                    public static void Deserialize(Auction.BinaryFlyweight.TSubCategory.TItem flyweight, Swift.Infra.IO.AReader reader)
                    {
                        ushort ItemCode;
                        reader.Read(out ItemCode);
                        System.DateTime StartTime;
                        reader.Read(out StartTime);
                        System.DateTime EndTime;
                        reader.Read(out EndTime);
                        flyweight.ItemIndex = ItemCode;
                        flyweight.StartTime = StartTime;
                        flyweight.EndTime = EndTime;
                    }
                }
            }
        }
        /// <summary>
        /// Writes the merged roots to a binary stream and reads them back into BinaryContainer;
        /// Link and Validate do nothing here.
        /// </summary>
        public class Serializer : Swift.Infra.NSheet.ISerializer
        {
            public Serializer()
            {
            }

            /// <summary>
            /// Each root record holds its Code string, Order as a ushort, the number of tree
            /// entries, and then each entry's int key followed by its sub-category block. No record
            /// count is written; the reader stops when it cannot read another Code.
            /// </summary>
            public void Serialize(Swift.Infra.IO.AWriter writer)
            {
                foreach(var i in Auction.Static.Instance.RootList)
                {
                    string Code = i.Code.Value;
                    // Only the low 16 bits of Order are written, so only values from 0 to 65535
                    // come back unchanged.
                    ushort Order = (ushort)i.Order.Value;
                    writer.Write(Code);
                    writer.Write(Order);
                    int SubCategoryTree = i.SubCategoryTree.Count;
                    writer.Write(SubCategoryTree);
                    foreach(var j in i.SubCategoryTree)
                    {
                        int key = j.Key;
                        Auction.Flyweight.TSubCategory value = j.Value;
                        writer.Write(key);
                        Auction.BinaryFlyweight.TSubCategory.Serialize(value, writer);
                    }
                }
            }

            public void Deserialize(Swift.Infra.IO.AReader reader)
            {
                // Reading ends when the leading Code read returns false, which is how the end of
                // the records is found.
                while (true)
                {
                    string Code;
                    bool ret = reader.Read(out Code);
                    if(ret == false)
                    {
                        break;
                    }
                    ushort Order;
                    reader.Read(out Order);
                    Auction.BinaryFlyweight i = new Auction.BinaryFlyweight();
                    i.Code = Code;
                    i.Order = Order;
                    int SubCategoryTree;
                    reader.Read(out SubCategoryTree);
                    for(int j = 0; j < SubCategoryTree; ++j)
                    {
                        int key;
                        Auction.BinaryFlyweight.TSubCategory value = new Auction.BinaryFlyweight.TSubCategory();
                        reader.Read(out key);
                        Auction.BinaryFlyweight.TSubCategory.Deserialize(value, reader);
                        // Keys come from a dictionary on the writing side, so each key appears
                        // only once per record.
                        i.SubCategoryTree.Add(key, value);
                    }
                    // Indexed under both Code and Order, as the loaded rows were in
                    // OnAfterValidate.
                    Auction.Static.Instance.BinaryContainer.Insert(Code, i);
                    Auction.Static.Instance.BinaryContainer.Insert((int)Order, i);
                }
            }

            public void Link()
            {
            }

            public void Validate()
            {
            }
        }
        /// <summary>
        /// Singleton facade holding the loaded rows, the merged root list and the binary container.
        /// </summary>
        public class Static : Swift.Infra.NFlyweight.Facade<Auction.Flyweight>
        {
            private static Auction.Static instance = new global::Logic.NTable.NFlyweight.NItem.Auction.Static();

            public static Auction.Static Instance
            {
                get { return instance; }
            }

            /// <summary>
            /// Filled only in OnAfterValidate, with the first row of each Code in container order;
            /// Serializer.Serialize writes these rows.
            /// </summary>
            public System.Collections.Generic.List<Auction.Flyweight> RootList
            {
                get;
                private set;
            }

            /// <summary>
            /// Filled only by Serializer.Deserialize; the TItem lookups in this file use the Item
            /// table's container, not this one.
            /// </summary>
            public Swift.Infra.NFlyweight.BinaryContainer<Auction.BinaryFlyweight> BinaryContainer
            {
                get;
                private set;
            }

            public Static() : base(new Extend())
            {
                this.RootList = new System.Collections.Generic.List<Auction.Flyweight>();
                this.BinaryContainer = new Swift.Infra.NFlyweight.BinaryContainer<Auction.BinaryFlyweight>();
                // Attaches the Serializer defined above to this facade.
                this.SetSerializer(new Serializer());
            }
        }        
    }
}
