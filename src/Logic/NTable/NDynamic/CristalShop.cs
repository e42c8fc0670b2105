/*
 * Builds the cristal shop catalogue from a server stream or from a cached cristalshop.bin file,
 * keeps it in memory and arranges it for display. Deserialize and Container.Load parse the same
 * record layout into CristalShop objects and put them in the container's saveTree. Deserialize
 * also writes them back to the file through Save. MoveToTree then looks up the item and period
 * flyweights for each entry and its package items, and moves only the entries that resolve into
 * tree and GroupTree. RefreshFlyweightTree regroups those entries by main tab and sub tab into
 * sorted lists. Both loaders parse, insert into saveTree, then call MoveToTree.
 */
namespace Logic.NTable.NDynamic
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using Logic.NTable.NFlyweight;
    using BinaryFlyweight = Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;
    using Swift.Infra.Clock;
    using Swift.Infra.IO;
    using Logic.NTable.NDynamic;

    /// <summary>
    /// One shop entry. The constructor is private, so entries only come from Deserialize and
    /// Container.Load, which set every property. ItemFlyweight and PeriodFlyweight stay null until
    /// Container.MoveToTree resolves them.
    /// </summary>
    public class CristalShop
    {
        /// <summary>
        /// Contents of a package entry, kept sorted ascending by SortOrder after parsing.
        /// MoveToTree fills each item's flyweights, and one unresolved item keeps the whole entry
        /// out of the visible tree.
        /// </summary>
        public List<PackageItemData> PackageItemList = new List<PackageItemData>();

        private CristalShop()
        {
        }

        public int Index { get; private set; }

        public string Group { get; private set; }

        public bool ShowDateTime { get; private set; }

        public DateTime SellStartTime { get; private set; }

        public DateTime SellEndTime { get; private set; }

        public int Price { get; private set; }

        public int Discount { get; private set; }

        public int ItemIndex { get; private set; }

        public int StackCount { get; private set; }

        public int PeriodIndex { get; private set; }

        public int MainTab { get; private set; }

        public int SubTab { get; private set; }

        public bool DirectBuy { get; private set; }

        public bool UsePeriodBeforeName { get; private set; }

        public int LabelType { get; private set; }

        public bool UseCountLimit { get; private set; }

        /// <summary>
        /// Always a new object after parsing, even when UseCountLimit is false; its fields are then
        /// all 0. Save writes them only when UseCountLimit is true.
        /// </summary>
        public CountLimit.SubFlyweight CountLimit { get; set; }

        public bool UseTimeLimit { get; private set; }

        /// <summary>
        /// When UseTimeLimit is false, no end time is read, so this holds the server's local time
        /// at the moment of parsing. It is written back only when UseTimeLimit is true.
        /// </summary>
        public DateTime TimeLimitEndTime { get; private set; }

        public int discountPrice { get; private set; }

        public int GoldAppleCouponCount { get; private set; }

        /// <summary>
        /// Chosen by Container.SetLabelIcon from the limit flags, LabelType and Discount.
        /// RefreshFlyweightTree also uses it as the code for looking up the display sort order.
        /// </summary>
        public string LabelIcon { get; private set; }

        /// <summary>
        /// Set by MoveToTree from ItemIndex. It is null until then, and whenever the item is not
        /// found.
        /// </summary>
        public BinaryFlyweight ItemFlyweight { get; private set; }

        /// <summary>
        /// Stays null when PeriodIndex is 0, because MoveToTree looks it up only for a nonzero
        /// PeriodIndex.
        /// </summary>
        public Logic.NTable.NFlyweight.NItem.Period.Flyweight PeriodFlyweight { get; private set; }

        /// <summary>
        /// Replaces the whole shop table with records from a server stream. A leading false flag
        /// returns at once and leaves the current table and groups untouched. Otherwise the
        /// collections are cleared, each record is parsed and put in saveTree, the result is
        /// written to cristalshop.bin, and MoveToTree builds the visible tree.
        /// </summary>
        public static void Deserialize(AReader reader)
        {
            bool isValid = false;
            bool read = reader.Read(out isValid);
            if (!isValid)
            {
                return;
            }

            // GroupTree is cleared here because Container.Clear only empties saveTree and tree.
            // Without this, MoveToTree would append to the groups left from the previous table.
            Static.Instance.CristalShopContainer.GroupTree.Clear();

            string version;
            read = reader.Read(out version);
            Static.Instance.CristalShopContainer.Clear();
            Static.Instance.CristalShopContainer.Version = version;
            uint num;
            // The record count is read as uint here, while Container.Load reads the file's count
            // as int, the type Save writes.
            read = reader.Read(out num);
            for (int i = 0; i < num; i++)
            {
                CristalShop cristalShop = new CristalShop();

                int index;
                read = reader.Read(out index);
                string group;
                read = reader.Read(out group);
                bool showDateTime;
                read = reader.Read(out showDateTime);
                DateTime sellStartTime;
                read = reader.Read(out sellStartTime);
                DateTime sellEndTime;
                read = reader.Read(out sellEndTime);
                int price;
                read = reader.Read(out price);
                int discount;
                read = reader.Read(out discount);
                int itemIndex;
                read = reader.Read(out itemIndex);
                int stackCount;
                read = reader.Read(out stackCount);
                int periodIndex;
                read = reader.Read(out periodIndex);
                int mainTab;
                read = reader.Read(out mainTab);
                int subTab;
                read = reader.Read(out subTab);
                bool directBuy;
                read = reader.Read(out directBuy);
                bool usePeriodBeforeName;
                read = reader.Read(out usePeriodBeforeName);
                int labelType;
                read = reader.Read(out labelType);
                bool useCountLimit;
                // The five count-limit fields follow only when useCountLimit is true; otherwise
                // they stay 0. Values are read by position, so the field order here must match
                // Save and Load exactly.
                read = reader.Read(out useCountLimit);
                int countLimitIndex = 0;
                int countLimitCount = 0;
                int countLimitBuyer = 0;
                int countLimitInitDuration = 0;
                int countLimitEnableDuration = 0;
                if (useCountLimit)
                {
                    read = reader.Read(out countLimitIndex);
                    read = reader.Read(out countLimitCount);
                    read = reader.Read(out countLimitBuyer);
                    read = reader.Read(out countLimitInitDuration);
                    read = reader.Read(out countLimitEnableDuration);
                }

                bool useTimeLimit;
                read = reader.Read(out useTimeLimit);
                // Used as the end time when the record has no time limit, because then no end time
                // follows in the stream.
                DateTime timeLimitEndTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
                if (useTimeLimit)
                {
                    read = reader.Read(out timeLimitEndTime);
                }

                int disCountPrice;
                read = reader.Read(out disCountPrice);
                int gachaCouponCount;
                read = reader.Read(out gachaCouponCount);

                // Each package item is six fields: item index, stack count, period index, price,
                // bonus flag and sort order. A count of 0 or less leaves PackageItemList empty.
                int packageItemDataCount;
                read = reader.Read(out packageItemDataCount);
                for (int j = 0; j < packageItemDataCount; j++)
                {
                    int packageItemIndex;
                    read = reader.Read(out packageItemIndex);
                    int packageItemStackCount;
                    read = reader.Read(out packageItemStackCount);
                    int packageItemPeriodIndex;
                    read = reader.Read(out packageItemPeriodIndex);
                    int packageItemPrice;
                    read = reader.Read(out packageItemPrice);
                    bool bonus;
                    read = reader.Read(out bonus);
                    int sortOrder;
                    read = reader.Read(out sortOrder);

                    PackageItemData packageItemData = new PackageItemData();
                    packageItemData.ItemIndex = packageItemIndex;
                    packageItemData.StackCount = packageItemStackCount;
                    packageItemData.PeriodIndex = packageItemPeriodIndex;
                    packageItemData.Price = packageItemPrice;
                    packageItemData.Bonus = bonus;
                    packageItemData.SortOrder = sortOrder;
                    packageItemData.ItemFlyweight = null;
                    packageItemData.PeriodFlyweight = null;
                    cristalShop.PackageItemList.Add(packageItemData);
                }

                // Sorted by SortOrder only. List.Sort is not stable, so items sharing a SortOrder
                // may come out in any order.
                cristalShop.PackageItemList.Sort((PackageItemData left, PackageItemData right) =>
                {
                    return left.SortOrder.CompareTo(right.SortOrder);
                });

                cristalShop.Index = index;
                cristalShop.Group = group;
                cristalShop.ShowDateTime = showDateTime;
                cristalShop.SellStartTime = sellStartTime;
                cristalShop.SellEndTime = sellEndTime;
                cristalShop.Price = price;
                cristalShop.Discount = discount;
                cristalShop.ItemIndex = itemIndex;
                cristalShop.StackCount = stackCount;
                cristalShop.PeriodIndex = periodIndex;
                cristalShop.MainTab = mainTab;
                cristalShop.SubTab = subTab;
                cristalShop.DirectBuy = directBuy;
                cristalShop.UsePeriodBeforeName = usePeriodBeforeName;
                cristalShop.LabelType = labelType;
                cristalShop.UseCountLimit = useCountLimit;
                // Created even without a count limit, so that Save can read its fields
                // unconditionally.
                cristalShop.CountLimit = new CountLimit.SubFlyweight();
                cristalShop.CountLimit.Index = countLimitIndex;
                cristalShop.CountLimit.Count = countLimitCount;
                cristalShop.CountLimit.Buyer = (CountLimit.SubFlyweight.EBuyer)countLimitBuyer;
                cristalShop.CountLimit.InitDuration = (CountLimit.SubFlyweight.EInitDuration)countLimitInitDuration;
                cristalShop.CountLimit.EnableDuration = (CountLimit.SubFlyweight.EEnableDuration)countLimitEnableDuration;
                cristalShop.UseTimeLimit = useTimeLimit;
                cristalShop.TimeLimitEndTime = timeLimitEndTime;
                cristalShop.discountPrice = disCountPrice;
                cristalShop.GoldAppleCouponCount = gachaCouponCount;
                // Must come after UseCountLimit, UseTimeLimit, LabelType and Discount are
                // assigned, because SetLabelIcon reads them.
                Static.Instance.CristalShopContainer.SetLabelIcon(cristalShop);
                cristalShop.ItemFlyweight = null;
                cristalShop.PeriodFlyweight = null;
                // Dictionary.Add throws on a second record with the same Index. That exception
                // leaves the table partly filled, and neither Save nor MoveToTree runs.
                Static.Instance.CristalShopContainer.InsertSaveTree(cristalShop);

            }

            // Save runs before MoveToTree, so the file keeps every parsed record, including ones
            // that MoveToTree later leaves out for unresolved flyweights.
            Static.Instance.CristalShopContainer.Save();
            Static.Instance.CristalShopContainer.MoveToTree();
        }

        /// <summary>
        /// Two-level index of the visible entries. RootFlyweightTree maps a main tab to a
        /// MainFlyweightTree, whose FlyweightTree maps a sub tab to a SubFlyweightTree holding a
        /// sorted FlyweightData list. Container.RefreshFlyweightTree fills it.
        /// </summary>
        public class FlyweightTree
        {
            private Dictionary<int, MainFlyweightTree> rootflyightTree = new Dictionary<int, MainFlyweightTree>();

            public FlyweightTree()
            {

            }

            public Dictionary<int, MainFlyweightTree> RootFlyweightTree
            {
                get { return rootflyightTree; }
            }

            /// <summary>
            /// Links one CristalShop to its tab keys and to the display sort order that
            /// RefreshFlyweightTree looked up for its label.
            /// </summary>
            public class FlyweightData
            {
                public CristalShop CristalShop;
                public int MainTabType;
                public int SubTabType;
                public int SortOrder;

                public FlyweightData()
                {
                }
            }

            /// <summary>
            /// Orders entries by SortOrder, then by CristalShop.Index, both ascending. For example,
            /// SortOrder 2 with Index 9 comes before SortOrder 100 with Index 1. Two entries with
            /// SortOrder 100 and Indexes 7 and 4 come out as 4, then 7.
            /// </summary>
            public class LabelSort : IComparer<FlyweightData>
            {
                public LabelSort()
                {

                }

                // 비교함수
                public int Compare(FlyweightData left, FlyweightData right)
                {
                    // SortOrder 오름차순 우선
                    if (left.SortOrder < right.SortOrder)
                        return -1;
                    else if (left.SortOrder > right.SortOrder)
                        return 1;

                    // 삭제될 일은 없는 요소니까 Index 오름차순으로 비교
                    if (left.CristalShop.Index < right.CristalShop.Index)
                        return -1;
                    else if (left.CristalShop.Index > right.CristalShop.Index)
                        return 1;

                    // Zero only when both keys match. Indexes in tree are distinct dictionary
                    // keys, so distinct entries never compare equal and the sorted order is fully
                    // determined.
                    return 0;
                }
            }

            public class MainFlyweightTree
            {
                public MainFlyweightTree()
                {
                    
                }

                /// <summary>
                /// Maps a sub tab to its SubFlyweightTree. RefreshFlyweightTree creates entries on
                /// demand.
                /// </summary>
                public Dictionary<int, SubFlyweightTree> FlyweightTree = new Dictionary<int, SubFlyweightTree>();

            }

            public class SubFlyweightTree
            {
                public SubFlyweightTree()
                {

                }

                /// <summary>
                /// Sorted with LabelSort at the end of each refresh.
                /// </summary>
                public List<FlyweightData> FlyweightDataList = new List<FlyweightData>();
            }
        }

        /// <summary>
        /// Holds the shop table. saveTree receives every parsed record and tree only those
        /// MoveToTree could resolve. GroupTree groups the resolved entries by their Group string,
        /// and FlyTree indexes them by tab.
        /// </summary>
        public class Container
        {
            /// <summary>
            /// Keyed by Index and used as the source for Save and MoveToTree. While it is
            /// non-empty, Load returns without reading the file.
            /// </summary>
            private Dictionary<int, CristalShop> saveTree = new Dictionary<int, CristalShop>();
            /// <summary>
            /// Keyed by Index and holds only entries whose item, period and package flyweights all
            /// resolved. Search reads from here.
            /// </summary>
            private Dictionary<int, CristalShop> tree = new Dictionary<int, CristalShop>();
            /// <summary>
            /// Written as the first int of cristalshop.bin. Load discards a file whose first int
            /// differs.
            /// </summary>
            private const int protocol = 11;
            public FlyweightTree FlyTree = new FlyweightTree();

            public Container()
            {
                Version = string.Empty;
            }

            public string Version { get; set; }

            /// <summary>
            /// Throws on a duplicate Index, because it uses Dictionary.Add.
            /// </summary>
            public void InsertSaveTree(CristalShop cristalShop)
            {
                saveTree.Add(cristalShop.Index, cristalShop);
            }

            /// <summary>
            /// Resolves flyweights for every saved entry and publishes only complete ones. An entry
            /// is skipped if its item is missing, if a nonzero PeriodIndex is missing, or if any
            /// package item fails the same checks. Skipped entries stay in saveTree, and any
            /// flyweights already set on them stay in place. The method ends by rebuilding FlyTree.
            /// </summary>
            public void MoveToTree()
            {
                Dictionary<int, CristalShop>.Enumerator enumerator = saveTree.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    CristalShop cristalShop = enumerator.Current.Value;

                    cristalShop.ItemFlyweight = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(cristalShop.ItemIndex);
                    if (cristalShop.ItemFlyweight == null)
                    {
                        continue;
                    }

                    if (cristalShop.PeriodIndex != 0)
                    {
                        cristalShop.PeriodFlyweight = Logic.NTable.NFlyweight.NItem.Period.Static.Instance.Container.SearchIndex(cristalShop.PeriodIndex);
                        if (cristalShop.PeriodFlyweight == null)
                        {
                            continue;
                        }
                    }

                    // One unresolved package item rejects the whole entry, and the loop stops at
                    // the first failure.
                    bool validContainer = true;
                    List<PackageItemData>.Enumerator enumeratorPackageItemData = cristalShop.PackageItemList.GetEnumerator();
                    while (enumeratorPackageItemData.MoveNext())
                    {
                        PackageItemData packageItemData = enumeratorPackageItemData.Current;
                        packageItemData.ItemFlyweight = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(packageItemData.ItemIndex);
                        if (packageItemData.ItemFlyweight == null)
                        {
                            validContainer = false;
                            break;
                        }

                        if (packageItemData.PeriodIndex != 0)
                        {
                            packageItemData.PeriodFlyweight = Logic.NTable.NFlyweight.NItem.Period.Static.Instance.Container.SearchIndex(packageItemData.PeriodIndex);
                            if (packageItemData.PeriodFlyweight == null)
                            {
                                validContainer = false;
                                break;
                            }
                        }
                    }

                    if (validContainer == false)
                    {
                        continue;
                    }

                    // tree is not cleared here. Calling MoveToTree twice without Clear throws on
                    // the first repeated Index.
                    tree.Add(cristalShop.Index, cristalShop);

                    // Entries are appended to their Group's list in saveTree enumeration order.
                    // The first entry of a group creates its list.
                    List<CristalShop> list = null;
                    bool valid = groupTree.TryGetValue(cristalShop.Group, out list);
                    if (valid == false)
                    {
                        list = new List<CristalShop>();
                        list.Add(cristalShop);

                        groupTree.Add(cristalShop.Group, list);
                    }
                    else
                    {
                        list.Add(cristalShop);
                    }
                }

                RefreshFlyweightTree();
            }

            /// <summary>
            /// Returns null for an unknown Index, and also for an Index that is in saveTree but
            /// failed resolution.
            /// </summary>
            public CristalShop Search(int index)
            {
                CristalShop cristalShop;
                if (!tree.TryGetValue(index, out cristalShop))
                {
                    return null;
                }
                return cristalShop;
            }

            /// <summary>
            /// Leaves GroupTree and FlyTree as they are. Deserialize and Load clear GroupTree
            /// themselves, and RefreshFlyweightTree rebuilds FlyTree.
            /// </summary>
            public void Clear()
            {
                saveTree.Clear();
                tree.Clear();
            }

            /// <summary>
            /// Writes the protocol, Version and the saveTree count, then each record in the same
            /// field order that Deserialize and Load read. The count-limit block and the time-limit
            /// end are written only when their flags are set.
            /// </summary>
            public void Save()
            {
                // CreateDirectory does nothing when the directory already exists, so Save can run
                // on every Deserialize.
                System.IO.Directory.CreateDirectory(Static.Instance.TablePath);
                using (DeviceWriter deviceWriter = new DeviceWriter(Static.Instance.TablePath + "/cristalshop.bin"))
                {
                    string localVersion = Version;

                    // protorol
                    deviceWriter.Write(protocol);

                    // version
                    deviceWriter.Write(localVersion);

                    // count
                    int saveTreeCount = saveTree.Count;
                    deviceWriter.Write(saveTreeCount);

                    Dictionary<int, CristalShop>.Enumerator enumerator = saveTree.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        KeyValuePair<int, CristalShop> item = enumerator.Current;
                        int index = item.Value.Index;
                        string group = item.Value.Group;
                        bool showDateTime = item.Value.ShowDateTime;
                        DateTime sellStartTime = item.Value.SellStartTime;
                        DateTime sellEndTime = item.Value.SellEndTime;
                        int price = item.Value.Price;
                        int discount = item.Value.Discount;
                        int itemIndex = item.Value.ItemIndex;
                        int stackCount = item.Value.StackCount;
                        int periodIndex = item.Value.PeriodIndex;
                        int mainTab = item.Value.MainTab;
                        int subTab = item.Value.SubTab;
                        bool directBuy = item.Value.DirectBuy;
                        bool usePeemiodBeforeName = item.Value.UsePeriodBeforeName;
                        int labelType = item.Value.LabelType;
                        bool useCountLimit = item.Value.UseCountLimit;
                        int countLimitIndex = item.Value.CountLimit.Index;
                        int countLimitCount = item.Value.CountLimit.Count;
                        int countLimitBuyer = (int)item.Value.CountLimit.Buyer;
                        int countLimitInitDuration = (int)item.Value.CountLimit.InitDuration;
                        int countLimitEnableDuration = (int)item.Value.CountLimit.EnableDuration;
                        bool useTimeLimit = item.Value.UseTimeLimit;
                        DateTime timeLimitEndTime = item.Value.TimeLimitEndTime;
                        int disCountPrice = item.Value.discountPrice;
                        int gachaCouponCount = item.Value.GoldAppleCouponCount;
                        // Package items are written in list order, which parsing already sorted by
                        // SortOrder.
                        int packageItemDataCount = item.Value.PackageItemList.Count;
                        // value
                        deviceWriter.Write(index);
                        deviceWriter.Write(group);
                        deviceWriter.Write(showDateTime);
                        deviceWriter.Write(sellStartTime);
                        deviceWriter.Write(sellEndTime);
                        deviceWriter.Write(price);
                        deviceWriter.Write(discount);
                        deviceWriter.Write(itemIndex);
                        deviceWriter.Write(stackCount);
                        deviceWriter.Write(periodIndex);
                        deviceWriter.Write(mainTab);
                        deviceWriter.Write(subTab);
                        deviceWriter.Write(directBuy);
                        deviceWriter.Write(usePeemiodBeforeName);
                        deviceWriter.Write(labelType);
                        deviceWriter.Write(useCountLimit);
                        // The flag goes first so that a reader knows whether the five count-limit
                        // ints follow.
                        if (useCountLimit)
                        {
                            deviceWriter.Write(countLimitIndex);
                            deviceWriter.Write(countLimitCount);
                            deviceWriter.Write(countLimitBuyer);
                            deviceWriter.Write(countLimitInitDuration);
                            deviceWriter.Write(countLimitEnableDuration);
                        }
                        deviceWriter.Write(useTimeLimit);
                        if (useTimeLimit)
                        {
                            deviceWriter.Write(timeLimitEndTime);
                        }
                        deviceWriter.Write(disCountPrice);
                        deviceWriter.Write(gachaCouponCount);
                        deviceWriter.Write(packageItemDataCount);

                        List<PackageItemData>.Enumerator enumeratorPackageItemData = item.Value.PackageItemList.GetEnumerator();
                        while (enumeratorPackageItemData.MoveNext())
                        {
                            PackageItemData packageItemData = enumeratorPackageItemData.Current;

                            int packageItemIndex = packageItemData.ItemIndex;
                            int packageItemStackCount = packageItemData.StackCount;
                            int packageItemPeriodIndex = packageItemData.PeriodIndex;
                            int packageItemPrice = packageItemData.Price;
                            bool bonus = packageItemData.Bonus;
                            int sortOrder = packageItemData.SortOrder;

                            deviceWriter.Write(packageItemIndex);
                            deviceWriter.Write(packageItemStackCount);
                            deviceWriter.Write(packageItemPeriodIndex);
                            deviceWriter.Write(packageItemPrice);
                            deviceWriter.Write(bonus);
                            deviceWriter.Write(sortOrder);
                        }
                    }

                }
            }

            /// <summary>
            /// Reads the cached table only while saveTree is empty, so a table already parsed in
            /// this session is kept. A missing file or a different protocol value returns with
            /// nothing loaded. Records are parsed exactly as in Deserialize, then MoveToTree
            /// publishes them. Nothing is saved back.
            /// </summary>
            public void Load()
            {
                if (saveTree.Count > 0)
                {
                    return;
                }
                // Cleared before the file checks, so a missing or rejected file still leaves
                // GroupTree empty.
                groupTree.Clear();

                string cristalShopPath = Static.Instance.TablePath + "/cristalshop.bin";
                if (System.IO.File.Exists(cristalShopPath) == false)
                {
                    return;
                }

                // file read
                using (DeviceReader deviceReader = new DeviceReader(cristalShopPath))
                {
                    int localProtocol;
                    bool read = deviceReader.Read(out localProtocol);
                    // Version is read only after this check, so a rejected file leaves Version as
                    // it was.
                    if (localProtocol != protocol)
                    {
                        return;
                    }

                    // version
                    string tableVersion;
                    read = deviceReader.Read(out tableVersion);
                    Version = tableVersion;

                    // count
                    int tableCount;
                    read = deviceReader.Read(out tableCount);
                    // A count of 0 or less reads no records, yet MoveToTree still runs and empties
                    // FlyTree.
                    for (int i = 0; i < tableCount; i++)
                    {
                        CristalShop cristalShop = new CristalShop();

                        int index;
                        read = deviceReader.Read(out index);
                        string group;
                        read = deviceReader.Read(out group);
                        bool showDateTime;
                        read = deviceReader.Read(out showDateTime);
                        DateTime sellStartTime;
                        read = deviceReader.Read(out sellStartTime);
                        DateTime sellEndTime;
                        read = deviceReader.Read(out sellEndTime);
                        int price;
                        read = deviceReader.Read(out price);
                        int discount;
                        read = deviceReader.Read(out discount);
                        int itemIndex;
                        read = deviceReader.Read(out itemIndex);
                        int stackCount;
                        read = deviceReader.Read(out stackCount);
                        int periodIndex;
                        read = deviceReader.Read(out periodIndex);
                        int mainTab;
                        read = deviceReader.Read(out mainTab);
                        int subTab;
                        read = deviceReader.Read(out subTab);
                        bool directBuy;
                        read = deviceReader.Read(out directBuy);
                        bool usePeriodBeforeName;
                        read = deviceReader.Read(out usePeriodBeforeName);
                        int labelType;
                        read = deviceReader.Read(out labelType);
                        bool useCountLimit;
                        read = deviceReader.Read(out useCountLimit);
                        int countLimitIndex = 0;
                        int countLimitCount = 0;
                        int countLimitBuyer = 0;
                        int countLimitInitDuration = 0;
                        int countLimitEnableDuration = 0;
                        if (useCountLimit)
                        {
                            read = deviceReader.Read(out countLimitIndex);
                            read = deviceReader.Read(out countLimitCount);
                            read = deviceReader.Read(out countLimitBuyer);
                            read = deviceReader.Read(out countLimitInitDuration);
                            read = deviceReader.Read(out countLimitEnableDuration);
                        }
                        bool useTimeLimit;
                        read = deviceReader.Read(out useTimeLimit);
                        // As in Deserialize, an entry without a time limit gets the current server
                        // local time as its end time.
                        DateTime timeLimitEndTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
                        if (useTimeLimit)
                        {
                            read = deviceReader.Read(out timeLimitEndTime);
                        }
                        int disCountPrice;
                        read = deviceReader.Read(out disCountPrice);

                        int gachaCouponCount;
                        read = deviceReader.Read(out gachaCouponCount);

                        int packageItemDataCount;
                        read = deviceReader.Read(out packageItemDataCount);
                        for (int j = 0; j < packageItemDataCount; j++)
                        {
                            int packageItemIndex;
                            read = deviceReader.Read(out packageItemIndex);
                            int packageItemStackCount;
                            read = deviceReader.Read(out packageItemStackCount);
                            int packageItemPeriodIndex;
                            read = deviceReader.Read(out packageItemPeriodIndex);
                            int packageItemPrice;
                            read = deviceReader.Read(out packageItemPrice);
                            bool bonus;
                            read = deviceReader.Read(out bonus);
                            int sortOrder;
                            read = deviceReader.Read(out sortOrder);

                            PackageItemData packageItemData = new PackageItemData();
                            packageItemData.ItemIndex = packageItemIndex;
                            packageItemData.StackCount = packageItemStackCount;
                            packageItemData.PeriodIndex = packageItemPeriodIndex;
                            packageItemData.Price = packageItemPrice;
                            packageItemData.Bonus = bonus;
                            packageItemData.SortOrder = sortOrder;
                            packageItemData.ItemFlyweight = null;
                            packageItemData.PeriodFlyweight = null;
                            cristalShop.PackageItemList.Add(packageItemData);
                        }

                        cristalShop.PackageItemList.Sort((PackageItemData left, PackageItemData right) =>
                        {
                            return left.SortOrder.CompareTo(right.SortOrder);
                        });

                        cristalShop.Index = index;
                        cristalShop.Group = group;
                        cristalShop.ShowDateTime = showDateTime;
                        cristalShop.SellStartTime = sellStartTime;
                        cristalShop.SellEndTime = sellEndTime;
                        cristalShop.Price = price;
                        cristalShop.Discount = discount;
                        cristalShop.ItemIndex = itemIndex;
                        cristalShop.StackCount = stackCount;
                        cristalShop.PeriodIndex = periodIndex;
                        cristalShop.MainTab = mainTab;
                        cristalShop.SubTab = subTab;
                        cristalShop.DirectBuy = directBuy;
                        cristalShop.UsePeriodBeforeName = usePeriodBeforeName;
                        cristalShop.LabelType = labelType;
                        cristalShop.UseCountLimit = useCountLimit;
                        cristalShop.CountLimit = new CountLimit.SubFlyweight();
                        cristalShop.CountLimit.Index = countLimitIndex;
                        cristalShop.CountLimit.Count = countLimitCount;
                        cristalShop.CountLimit.Buyer = (CountLimit.SubFlyweight.EBuyer)countLimitBuyer;
                        cristalShop.CountLimit.InitDuration = (CountLimit.SubFlyweight.EInitDuration)countLimitInitDuration;
                        cristalShop.CountLimit.EnableDuration = (CountLimit.SubFlyweight.EEnableDuration)countLimitEnableDuration;
                        cristalShop.UseTimeLimit = useTimeLimit;
                        cristalShop.TimeLimitEndTime = timeLimitEndTime;
                        cristalShop.discountPrice = disCountPrice;
                        cristalShop.GoldAppleCouponCount = gachaCouponCount;
                        // The same order rule as in Deserialize applies: SetLabelIcon needs the
                        // flags, LabelType and Discount assigned first.
                        SetLabelIcon(cristalShop);
                        cristalShop.ItemFlyweight = null;
                        cristalShop.PeriodFlyweight = null;
                        InsertSaveTree(cristalShop);
                    }

                    // Called inside the using block, so the reader stays open while flyweights are
                    // resolved and FlyTree is rebuilt.
                    MoveToTree();
                }

            }

            /// <summary>
            /// Picks the first matching label in priority order: count limit, time limit, LabelType
            /// 1, 2 or 3, nonzero Discount, else Label_Normal. For example, an entry with
            /// UseTimeLimit true and LabelType 3 gets Label_Event_TimeLimit. One with no limits,
            /// LabelType 0 and Discount 10 gets Label_Sale.
            /// </summary>
            public void SetLabelIcon(CristalShop cristalShop)
            {
                if (cristalShop.UseCountLimit)
                {
                    cristalShop.LabelIcon = "Label_Event_CountLimit";
                    return;
                }

                if (cristalShop.UseTimeLimit)
                {
                    cristalShop.LabelIcon = "Label_Event_TimeLimit";
                    return;
                }

                // LabelType values other than 1 to 3 fall through to the Discount check.
                if (cristalShop.LabelType == 1)
                {
                    cristalShop.LabelIcon = "Label_Event";
                    return;
                }
                else if (cristalShop.LabelType == 2)
                {
                    cristalShop.LabelIcon = "Label_New";
                    return;
                }
                else if (cristalShop.LabelType == 3)
                {
                    cristalShop.LabelIcon = "Label_Hot";
                    return;
                }

                if (cristalShop.Discount != 0)
                {
                    cristalShop.LabelIcon = "Label_Sale";
                    return;
                }

                cristalShop.LabelIcon = "Label_Normal";
            }

            /// <summary>
            /// Rebuilds FlyTree from tree. It empties the old structure and files each resolved
            /// entry under its MainTab and SubTab, with a sort order looked up by its LabelIcon. It
            /// then sorts every sub list with LabelSort and calls Catalog.CristalLink. Entries that
            /// failed resolution never appear here.
            /// </summary>
            public void RefreshFlyweightTree()
            {
                // 먼저 이 함수 새로고침이 몇번 될지 모르니까 동적으로 만들어진 Flyweight 객체 지워줌
                if (FlyTree.RootFlyweightTree.Count > 0)
                {
                    // Inner lists are emptied before the dictionaries are cleared. Any list still
                    // referenced elsewhere is therefore left empty rather than holding old
                    // entries.
                    Dictionary<int, FlyweightTree.MainFlyweightTree>.Enumerator mainFlyweightTreeEnumerator = FlyTree.RootFlyweightTree.GetEnumerator();
                    while (mainFlyweightTreeEnumerator.MoveNext())
                    {
                        KeyValuePair<int, FlyweightTree.MainFlyweightTree> flyweightMainPair = mainFlyweightTreeEnumerator.Current;

                        Dictionary<int, FlyweightTree.SubFlyweightTree>.Enumerator subFlyweightTreeEnumerator = flyweightMainPair.Value.FlyweightTree.GetEnumerator();
                        while (subFlyweightTreeEnumerator.MoveNext())
                        {
                            KeyValuePair<int, FlyweightTree.SubFlyweightTree> flyweightSubPair = subFlyweightTreeEnumerator.Current;

                            flyweightSubPair.Value.FlyweightDataList.Clear();
                        }

                        flyweightMainPair.Value.FlyweightTree.Clear();
                    }

                    FlyTree.RootFlyweightTree.Clear();
                }

                // 보이는 리스트 정렬
                foreach (var cristalShopCell in tree)
                {
                    var cristalShop = cristalShopCell.Value;

                    // 링크를 걸어줄 Flyweight
                    var flyweightData = new FlyweightTree.FlyweightData();
                    flyweightData.CristalShop = cristalShop;
                    flyweightData.MainTabType = cristalShop.MainTab;
                    flyweightData.SubTabType = cristalShop.SubTab;

                    // 루트 Flyweight 
                    if (!FlyTree.RootFlyweightTree.ContainsKey(flyweightData.MainTabType))
                    {
                        FlyweightTree.MainFlyweightTree mainFlyweightTree = new FlyweightTree.MainFlyweightTree();
                        FlyTree.RootFlyweightTree.Add(flyweightData.MainTabType, mainFlyweightTree);
                    }

                    // 그 다음 Flyweight
                    if (!FlyTree.RootFlyweightTree[flyweightData.MainTabType].FlyweightTree.ContainsKey(flyweightData.SubTabType))
                    {
                        FlyweightTree.SubFlyweightTree subFlyweightTree = new FlyweightTree.SubFlyweightTree();
                        FlyTree.RootFlyweightTree[flyweightData.MainTabType].FlyweightTree.Add(flyweightData.SubTabType, subFlyweightTree);
                    }

                    // The lookup key is the label name chosen by SetLabelIcon.
                    Logic.NTable.NFlyweight.NShop.CristalShopSortOrder.Flyweight flyweight = Logic.NTable.NFlyweight.NShop.CristalShopSortOrder.Static.Instance.Container.SearchCode(flyweightData.CristalShop.LabelIcon);

                    // 정렬순서 설정
                    flyweightData.SortOrder = 100;
                    if (flyweight != null)
                    {
                        flyweightData.SortOrder = flyweight.SortOrder.Value;
                    }

                    // 리스트에 데이터 포인터만 넣어줌(실제 Flyweight아님)
                    FlyTree.RootFlyweightTree[flyweightData.MainTabType].FlyweightTree[flyweightData.SubTabType].FlyweightDataList.Add(flyweightData);
                }

                // 외부 트리셋
                Dictionary<int, FlyweightTree.MainFlyweightTree> rootTree = FlyTree.RootFlyweightTree;
                foreach (KeyValuePair<int, FlyweightTree.MainFlyweightTree> mainCell in rootTree)
                {
                    FlyweightTree.MainFlyweightTree mainTree = mainCell.Value;

                    // 내부 트리셋
                    foreach (KeyValuePair<int, FlyweightTree.SubFlyweightTree> subCell in mainTree.FlyweightTree)
                    {
                        FlyweightTree.SubFlyweightTree subTree = subCell.Value;

                        // 라벨 비교
                        subTree.FlyweightDataList.Sort(new FlyweightTree.LabelSort());
                    }
                }

                // Runs after every sub list is sorted, as the last step of each refresh, including
                // refreshes triggered by MoveToTree.
                Logic.NTable.NFlyweight.NStore.Catalog.Static.Instance.CristalLink();
            }

            /// <summary>
            /// Maps a Group name to its resolved entries. MoveToTree fills it; Deserialize and Load
            /// clear it, but Clear does not.
            /// </summary>
            private Dictionary<string, List<CristalShop>> groupTree = new Dictionary<string, List<CristalShop>>();
            public Dictionary<string, List<CristalShop>> GroupTree
            {
                get { return groupTree; }
            }
        }

        /// <summary>
        /// One item inside a package entry. Save and both loaders handle its six stored fields.
        /// MoveToTree fills ItemFlyweight and PeriodFlyweight, which are not saved.
        /// </summary>
        public class PackageItemData
        {
            public PackageItemData()
            {
            }

            public int ItemIndex { get; set; }
            public int StackCount { get; set; }
            public int PeriodIndex { get; set; }
            public int Price { get; set; }
            public bool Bonus { get; set; }
            public int SortOrder { get; set; }
            public BinaryFlyweight ItemFlyweight { get; set; }
            public Logic.NTable.NFlyweight.NItem.Period.Flyweight PeriodFlyweight { get; set; }
        }
    }
}
