/*
 * Links each client-side shop row to the server-logic shop row that has the same expiration code,
 * then sorts that row's items into lookup and tab structures. Rows are matched by walking two
 * chains of Expiration sub-flyweights in step. OnAfterLoad threads each loaded client row into
 * ExpirationContainer, and UpdateLink later searches the logic container by the same code and
 * pairs nodes by position. For each pair, updateLink reads ShopType, checks each item's BuyType
 * against it, and fills MethoItemTree, ShopItemTree or GoldLeafItemTree. ItemShop and GoldLeaf
 * rows are first ordered by EquipItemSort or the consumable comparer and then grouped into level
 * tabs, and UpdateLink does its work only on its first call.
 */
namespace ClientLogic.Table.NFlyweight.NShop
{
    using Logic.NTable.NFlyweight.NShop;
    using Swift.Infra.NFlyweight;
    using Swift.Infra.NSheet;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class ShopList
    {
        #region Flyweight
        /// <summary>
        /// Client-side columns of one shop row. The item list itself lives on the paired logic row,
        /// which Logic reaches, and Static.updateLink fills the three trees below from it.
        /// </summary>
        [Flyweight("Client.ShopList")]
        public class Flyweight : AFlyweight
        {
            #region CONSTRUCTION

            /// <summary>
            /// ShopType defaults to "Shop", so a row without another value takes the Metho-only
            /// branch in updateLink.
            /// </summary>
            public Flyweight()
            {
                this.Expiration = new Logic.NTable.NSubFlyweight.Expiration.Flyweight("Expiration", this);
                this.ShopType = new Text("ShopType", this);
                this.ShopType.SetDefault("Shop");
            }

            #endregion
            /// <summary>
            /// Key shared with the logic table. OnAfterLoad inserts it into ExpirationContainer,
            /// where rows with the same code are reached one after another through next.
            /// </summary>
            public Logic.NTable.NSubFlyweight.Expiration.Flyweight Expiration;
            /// <summary>
            /// Returns the logic row paired with this row by position among the rows that have the
            /// same expiration code, or null when there is none.
            /// </summary>
            public Logic.NTable.NFlyweight.NShop.ShopList.Flyweight Logic
            {
                get
                {
                    // Both chains start at the head for this row's code and advance together, so
                    // the n-th client node pairs with the n-th logic node. For example, if this
                    // row is the second client node with code X, the result is the parent of the
                    // second logic node with code X.
                    for (Logic.NTable.NSubFlyweight.Expiration.Flyweight flyweight = ShopList.Static.Instance.ExpirationContainer.Search(this.Expiration.Code.Value),
                            logicData = global::Logic.NTable.NFlyweight.NShop.ShopList.Static.Instance.ExpirationContainer.Search(this.Expiration.Code.Value);
                        flyweight != null && logicData != null;
                        flyweight = flyweight.next, logicData = logicData.next)
                    {
                        // This is a reference comparison, so it finds this row's own node and not
                        // just any node with an equal code.
                        if (flyweight == this.Expiration)
                        {
                            return logicData.Parent as Logic.NTable.NFlyweight.NShop.ShopList.Flyweight;
                        }
                    }
                    // Reached when the logic chain ends first or this row's node is not found in
                    // the client chain.
                    return null;
                }
            }

            public static int DebugLine = 0;

            public Swift.Infra.NFlyweight.Text ShopType;

            #region 정렬 기준을 get방식으로 넘기는 걸로 수정 됨.
            /// <summary>
            /// Declaration order is the slot order EquipItemSort uses after level, with Weapon
            /// first. __Max__ receives any part text that is not recognised.
            /// </summary>
            public enum PartsType
            {
                Weapon = 0,
                Cap,
                LongCoat,
                Clothes,
                Pants,
                Gloves,
                Shoes,
                __Max__,
            }

            /// <summary>
            /// Higher values rank earlier in EquipItemSort, so Unique items come before Nomal ones
            /// of the same level and slot.
            /// </summary>
            public enum GradeType
            {
                Nomal = 0,
                Rare,
                Epic,
                Unique,
                __Max__,
            }

            /// <summary>
            /// Category that an ItemShop or GoldLeaf row may sell. updateLink lets one row hold
            /// only one category, which its first accepted item chooses.
            /// </summary>
            public enum ItemKind
            {
                None = 0,
                Equip,
                Potion_Upgrade_Return_Warp_Pet_PetEquip,
                Etc,
            }

            /// <summary>
            /// Maps table text to PartsType with a case-sensitive exact match. Any other text,
            /// including null, yields __Max__, which sorts after every known slot.
            /// </summary>
            public static PartsType ChangePartsType(string textPartsType)
            {
                switch (textPartsType)
                {
                    case "Weapon": return PartsType.Weapon;
                    case "Cap": return PartsType.Cap;
                    case "LongCoat": return PartsType.LongCoat;
                    case "Clothes": return PartsType.Clothes;
                    case "Pants": return PartsType.Pants;
                    case "Gloves": return PartsType.Gloves;
                    case "Shoes": return PartsType.Shoes;
                    default: return PartsType.__Max__;
                }
            }

            /// <summary>
            /// Same exact-text mapping for grades. Unrecognised text yields __Max__, which
            /// EquipItemSort ranks ahead of Unique because higher grades come first.
            /// </summary>
            public static GradeType ChangeGradeType(string textGradeType)
            {
                switch (textGradeType)
                {
                    case "Nomal": return GradeType.Nomal;
                    case "Rare": return GradeType.Rare;
                    case "Epic": return GradeType.Epic;
                    case "Unique": return GradeType.Unique;
                    default: return GradeType.__Max__;
                }
            }
            #endregion
            #region Item
            //아이템 요소 간략 인덱스 포함 구조체
            public class SellItem
            {
                public SellItem()
                { }
                
                //판매 종류
                public ItemKind ItemKind { get; set; }
                /// <summary>
                /// Position of the item in the logic row's Items list, counting rejected items too.
                /// Both comparers use it as the final tie-break, so otherwise equal items keep
                /// table order.
                /// </summary>
                public int Index { get; set; }
                /// <summary>
                /// The logic-side item this entry wraps; both comparers read its ItemCode.
                /// </summary>
                public Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item itemData { get; set; }
            }

            //레벨로 나누어진 아이템 내부
            public class SellItemData
            {
                public SellItemData()
                { }
                /// <summary>
                /// Upper bound of the level tab, for example 80 for items of level 41 to 80.
                /// </summary>
                public int Level
                {
                    get;
                    set;
                }
                
                /// <summary>
                /// Lower bound of the tab. ItemShop sets it to 1, 41 or 81 and Mureung sets it to
                /// 0, while GoldLeaf leaves it at 0.
                /// </summary>
                public int MinLevel
                {
                    get;
                    set;
                }

                /// <summary>
                /// Items of this tab, in the order produced by the sort in updateLink.
                /// </summary>
                public List<SellItem> SellItemList = new List<SellItem>(); 
            }
            #endregion

            /// <summary>
            /// Keyed by each item's position in the logic row's Items list, so rejected positions
            /// leave gaps. It is filled for Shop, EventCoinShop, GoldApplePieceShop, ItemShop and
            /// Mureung rows. Dictionary.Add throws on a repeated key, so this must be filled only
            /// once per row.
            /// </summary>
            public Dictionary<int, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item> MethoItemTree
                = new Dictionary<int, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item>();

            /// <summary>
            /// GoldLeaf tabs, keyed by tab number 0 to 4 in the order that levels first appear in
            /// the sorted items.
            /// </summary>
            public Dictionary<int, SellItemData> GoldLeafItemTree
                = new Dictionary<int, SellItemData>();

            /// <summary>
            /// ItemShop tabs, keyed by tab number in order of first appearance. Mureung rows put
            /// every item under key 0.
            /// </summary>
            public Dictionary<int, SellItemData> ShopItemTree
                = new Dictionary<int, SellItemData>();

            //장비 탭 정렬 방법 구현체
            public class EquipItemSort : IComparer<SellItem>
            {
                /// <summary>
                /// Orders equipment by level ascending, then slot in PartsType order, then grade
                /// descending, then table position. For example, two level-40 Weapons graded Rare
                /// and Epic put Epic first, and with the same grade the lower Index wins.
                /// </summary>
                public int Compare(SellItem left, SellItem right)
                {
                    //레벨 체크
                    if (left.itemData.ItemCode.Equip.Level < right.itemData.ItemCode.Equip.Level)
                        return -1;
                    if (left.itemData.ItemCode.Equip.Level > right.itemData.ItemCode.Equip.Level)
                        return 1;

                    //착용 부위 체크
                    PartsType leftSlot = ChangePartsType(left.itemData.ItemCode.Equip.Parts.Code.Value);
                    PartsType rightSlot = ChangePartsType(right.itemData.ItemCode.Equip.Parts.Code.Value);

                    if (leftSlot < rightSlot)
                        return -1;

                    if (leftSlot > rightSlot)
                        return 1;

                    //등급 체크
                    ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight leftEquip = left.itemData.ItemCode.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                    // Grade is read from the client binary item reached through pair, while level
                    // and slot come from the logic item.
                    ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight rightEquip = right.itemData.ItemCode.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

                    GradeType leftGrade = ChangeGradeType(leftEquip.Equip.Grade.Code.Value);
                    GradeType rightGrade = ChangeGradeType(rightEquip.Equip.Grade.Code.Value);

                    // The returns are reversed here, so a higher grade sorts earlier.
                    if (leftGrade < rightGrade)
                        return 1;

                    if (leftGrade > rightGrade)
                        return -1;

                    //index 정보 체크
                    if (left.Index < right.Index)
                        return -1;

                    if (left.Index > right.Index)
                        return 1;

                    return 0;
                }
            }
            //소비 탭 외 정렬 방법 구현체
            public class Potion_Upgrade_Return_Warp_Pet_PetEquipItemSort : IComparer<SellItem>
            {
                /// <summary>
                /// Orders consumables and similar items by level, then by the client item's
                /// SortOrder.Order, then by table position.
                /// </summary>
                public int Compare(SellItem left, SellItem right)
                {
                    // Level comes from the first non-null of Equip, Potion, Return, Warp, Pet and
                    // PetEquip. An item with none of these counts as level 1.
                    int leftLevel = 0;
                    
                    //레벨 체크
                    if (left.itemData.ItemCode.Equip.Null == false)
                        leftLevel = left.itemData.ItemCode.Equip.Level;
                    else if (left.itemData.ItemCode.Potion.Null == false)
                        leftLevel = left.itemData.ItemCode.Potion.Level;
                    else if (left.itemData.ItemCode.Return.Null == false)
                        leftLevel = left.itemData.ItemCode.Return.Level;
                    else if (left.itemData.ItemCode.Warp.Null == false)
                        leftLevel = left.itemData.ItemCode.Warp.Level;
                    else if (left.itemData.ItemCode.Pet.Null == false)
                        leftLevel = left.itemData.ItemCode.Pet.Level;
                    else if (left.itemData.ItemCode.PetEquip.Null == false)
                        leftLevel = left.itemData.ItemCode.PetEquip.Level;
                    else leftLevel = 1;

                    int rightLevel = 0;

                    if (right.itemData.ItemCode.Equip.Null == false)
                        rightLevel = right.itemData.ItemCode.Equip.Level;
                    else if (right.itemData.ItemCode.Potion.Null == false)
                        rightLevel = right.itemData.ItemCode.Potion.Level;
                    else if (right.itemData.ItemCode.Return.Null == false)
                        rightLevel = right.itemData.ItemCode.Return.Level;
                    else if (right.itemData.ItemCode.Warp.Null == false)
                        rightLevel = right.itemData.ItemCode.Warp.Level;
                    else if (right.itemData.ItemCode.Pet.Null == false)
                        rightLevel = right.itemData.ItemCode.Pet.Level;
                    else if (right.itemData.ItemCode.PetEquip.Null == false)
                        rightLevel = right.itemData.ItemCode.PetEquip.Level;
                    else rightLevel = 1;

                    if (leftLevel < rightLevel)
                        return -1;
                    if (leftLevel > rightLevel)
                        return 1;

                    // SortOrder comes from the client binary item reached through pair, as in
                    // EquipItemSort.
                    ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight leftItem = left.itemData.ItemCode.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                    ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight rightItem = right.itemData.ItemCode.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

                    #region 소비 타입 정렬 기준 정보가 없다면 인덱스로 처리해야함.
                    // If either item lacks SortOrder, the kind step is skipped and only Index
                    // decides. For example, two level-10 potions at positions 3 and 7 then sort 3
                    // before 7.
                    if (leftItem.SortOrder == null || rightItem.SortOrder == null)
                    {
                        if (left.Index < right.Index)
                            return -1;

                        if (left.Index > right.Index)
                            return 1;

                        return 0;
                    }
                    #endregion
                    //종류 체크
                    if (leftItem.SortOrder.Order.Value < rightItem.SortOrder.Order.Value)
                        return -1;
                    if (leftItem.SortOrder.Order.Value > rightItem.SortOrder.Order.Value)
                        return 1;

                    //index 정보 체크
                    if (left.Index < right.Index)
                        return -1;

                    if (left.Index > right.Index)
                        return 1;

                    return 0;
                }
            }
        }
        #endregion

        #region Link
        /// <summary>
        /// Load hooks for this table; only OnAfterLoad does any work.
        /// </summary>
        private class Extend : IExtend
        {

            public void OnAfterValidate()
            {
            }

            public void OnAfterLink()
            {
            }

            /// <summary>
            /// Runs after a client row is loaded and threads its Expiration into
            /// ExpirationContainer, so that UpdateLink and Logic can find it by code.
            /// </summary>
            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
                var c = flyweight as Flyweight;

                ShopList.Static.Instance.ExpirationContainer.Insert(c.Expiration, true);
            }
        }
        #endregion

        #region Static
        /// <summary>
        /// Singleton facade over the client ShopList rows. It owns the client ExpirationContainer
        /// and performs the one-time link to the logic table.
        /// </summary>
        public class Static : Facade<Flyweight>
        {
            #region SINGLETON
            /// <summary>
            /// Created during type initialisation, which also touches the logic ShopList singleton
            /// through the constructor.
            /// </summary>
            private static Static instance = new Static();
            public static Static Instance
            {
                get
                {
                    return instance;
                }
            }
            #endregion

            #region CONSTRUCTION
            public Static()
                : base(new Extend())
            {
                // Separate from the logic container. UpdateLink walks this container's CodeTree
                // and searches the logic container with each code.
                this.ExpirationContainer = new Logic.NTable.NSubFlyweight.Expiration.Container("Client.ShopList");
                // Pairs this table's row container with the logic table's container.
                this.Container.Pair = Logic.NTable.NFlyweight.NShop.ShopList.Static.Instance.Container;
            }

            #endregion

            #region PROPERTY
            public Logic.NTable.NSubFlyweight.Expiration.Container ExpirationContainer
            {
                get;
                private set;
            }
            #endregion

            /// <summary>
            /// Set on the first UpdateLink call, so later calls return at once and the trees are
            /// not filled twice.
            /// </summary>
            private bool link = false;

            /// <summary>
            /// Fills the client row's trees from its paired logic row, choosing a branch by
            /// ShopType. In the Shop, ItemShop and GoldLeaf branches, i counts every item in
            /// l.Items including rejected ones, so stored indices equal list positions. Errors go
            /// through LinkFail and the offending item is skipped rather than stopping the link.
            /// </summary>
            private void updateLink(Logic.NTable.NSubFlyweight.Expiration.Flyweight expiration, Logic.NTable.NSubFlyweight.Expiration.Flyweight logicExpiration)
            {

                //Shop 계열 링크 <- 뒤진 테이블 A급

                var f = expiration.Parent as Flyweight;
                // f is the client row and l is the logic row that holds the Items list; both come
                // from the Expiration parents.
                var l = logicExpiration.Parent as Logic.NTable.NFlyweight.NShop.ShopList.Flyweight;

                //메소 거래 아이템
                if (f.ShopType.Value.Equals("Shop"))
                {
                    // Shop rows accept only Metho items, and each accepted item goes straight into
                    // MethoItemTree without sorting or tabs.
                    var i = 0;
                    foreach (Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item item in l.Items)
                    {
                        #region Error 처리 구문
                        if (!item.BuyType.Text.Equals("Metho"))
                        {
                            Logic.NTable.NFlyweight.NShop.ShopList.Static.Error.LinkFail("ShopList - BuyType",
                                "ShopType is Shop -> items.BuyType == Metho(" + item.BuyType.Value + ")",
                                "ShopType 이 Shop 이라면 items.BuyType 의 값이 Metho 입니다.(현재값:"
                                + item.BuyType.Value + ")");
                            // Counting the rejected item keeps later keys equal to their list
                            // positions. For example, if item 1 is rejected, item 2 is still
                            // stored under key 2.
                            i++;
                            continue;
                        }
                        #endregion

                        
                        f.MethoItemTree.Add(i, item);
                        i++;
                    }

                }
                //기련의 결정 거래 아이템
                else if (f.ShopType.Value.Equals("EventCoinShop"))
                {
                    // EventCoinShop rows take every item with no BuyType check, keyed 0, 1, 2 and
                    // so on.
                    var i = 0;
                    foreach (Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item item in l.Items)
                    {
                        f.MethoItemTree.Add(i, item);
                        i++;
                    }
                }
                //황금 사과 조각 거래 아이템
                else if (f.ShopType.Value.Equals("GoldApplePieceShop"))
                {
                    // Same as EventCoinShop: all items, keyed by position.
                    var i = 0;
                    foreach (Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item item in l.Items)
                    {
                        f.MethoItemTree.Add(i, item);
                        i++;
                    }
                }
                //일반? 거래 아이템
                else if (f.ShopType.Value.Equals("ItemShop"))
                {
                    #region New 코드
                    // None until the first accepted item. That item's kind then becomes the only
                    // kind this row may sell.
                    Flyweight.ItemKind sellItemsKind = Flyweight.ItemKind.None;
                    List<Flyweight.SellItem> spawnSellItem = new List<Flyweight.SellItem>();

                    var i = 0;
                    ////아이템 판매 탭 타입 정렬
                    foreach (Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item item in l.Items)
                    {
                        #region Error 처리 구문
                        if (!item.BuyType.Text.Equals("Metho"))
                        {
                            Logic.NTable.NFlyweight.NShop.ShopList.Static.Error.LinkFail("ShopList - BuyType",
                                "ShopType is ItemShop -> items.BuyType == Metho(" + item.BuyType.Value + ")",
                                "ShopType 이 ItemShop 이라면 items.BuyType 의 값이 Metho 입니다.(현재값:"
                                + item.BuyType.Value + ")");
                            i++;
                            continue;
                        }
                        #endregion
                        //판매 아이템 종류 체크
                        Flyweight.ItemKind itemKind = Flyweight.ItemKind.None;
                        // Equip wins if it is set. Any of Potion, Return, Warp, Pet or PetEquip
                        // gives the consumable kind, and anything else is Etc.
                        if (item.ItemCode.Equip.Null == false)
                        {
                            itemKind = Flyweight.ItemKind.Equip;
                        }
                        else if (item.ItemCode.Potion.Null == false || item.ItemCode.Return.Null == false || item.ItemCode.Warp.Null == false || item.ItemCode.Pet.Null == false || item.ItemCode.PetEquip.Null == false)
                        {
                            itemKind = Flyweight.ItemKind.Potion_Upgrade_Return_Warp_Pet_PetEquip;
                        }
                        else
                        {
                            itemKind = Flyweight.ItemKind.Etc;
                        }
                        // Example: for items Equip, Equip, Potion, sellItemsKind becomes Equip.
                        // The Potion is then reported and skipped, though it still uses up index
                        // 2.
                        if (itemKind != sellItemsKind)
                        {
                            if (sellItemsKind != Flyweight.ItemKind.None)
                            {
                                Logic.NTable.NFlyweight.NShop.ShopList.Static.Error.LinkFail("[ShopList - Index : " + f.Expiration.Code.Value + ", Code : " + l.Expiration.Code.Value + "]"
                                    , "[Only one type can be sold.(Items available for sale : " + sellItemsKind.ToString() + ")(Other products : " + itemKind.ToString() + ")]"
                                    , "[한 개의 종류만 판매할수 있습니다.(현재 판매중인 상품 : " + sellItemsKind.ToString() + ")(다른 상품 :" + itemKind.ToString() + ")]");
                                i++;
                                continue;
                            }
                            else
                            {
                                sellItemsKind = itemKind;
                            }
                        }
                        // Accepted items go both into the list to be sorted and into
                        // MethoItemTree, so the flat tree and the tabs hold the same items.
                        Flyweight.SellItem sellItem = new Flyweight.SellItem();
                        sellItem.ItemKind = sellItemsKind;
                        sellItem.Index = i;
                        sellItem.itemData = item;

                        spawnSellItem.Add(sellItem);

                        f.MethoItemTree.Add(i, item);

                        i++;
                    }
                    //아이템 판매 탭 타입 정렬
                    #region 아이템 정렬
                    if (sellItemsKind == Flyweight.ItemKind.Equip)
                    {
                        // Etc rows are not sorted and keep table order.
                        spawnSellItem.Sort(new Flyweight.EquipItemSort());
                    }
                    else if (sellItemsKind == Flyweight.ItemKind.Potion_Upgrade_Return_Warp_Pet_PetEquip)
                    {
                        spawnSellItem.Sort(new Flyweight.Potion_Upgrade_Return_Warp_Pet_PetEquipItemSort());
                    }
                    #endregion
                    // id hands out tab numbers, and levelCategory maps a tab's upper level bound
                    // to its tab number.
                    int id = 0;
                    int idx = 0;
                    int level = 0;
                    int levelmin = 0;
                    Dictionary<int, int> levelCategory = new Dictionary<int, int>();
                    foreach (Flyweight.SellItem sellData in spawnSellItem)
                    {
                        /////레벨을 판별
                        int itemLevel = 0;
                        if (sellData.itemData.ItemCode.Equip.Null == false)
                        {
                            itemLevel = sellData.itemData.ItemCode.Equip.Level;
                        }
                        else if (sellData.itemData.ItemCode.Potion.Null == false)
                        {
                            itemLevel = sellData.itemData.ItemCode.Potion.Level;
                        }
                        else if (sellData.itemData.ItemCode.Return.Null == false)
                        {
                            itemLevel = sellData.itemData.ItemCode.Return.Level;
                        }
                        else if (sellData.itemData.ItemCode.Warp.Null == false)
                        {
                            itemLevel = sellData.itemData.ItemCode.Warp.Level;
                        }
                        else if (sellData.itemData.ItemCode.Pet.Null == false)
                        {
                            itemLevel = sellData.itemData.ItemCode.Pet.Level;
                        }
                        else if (sellData.itemData.ItemCode.PetEquip.Null == false)
                        {
                            itemLevel = sellData.itemData.ItemCode.PetEquip.Level;
                        }
                        else itemLevel = 1;

                        // Levels 1-40 go to the 1-40 bucket, 41-80 to 41-80 and 81-120 to 81-120.
                        // Anything above 120 also falls in 81-120, so at most three distinct
                        // buckets exist. For example, a level-95 item goes to the 120 tab.
                        if (40 >= itemLevel)
                        {
                            levelmin = 1;
                            level = 40;
                        }
                        else if (80 >= itemLevel)
                        {
                            levelmin = 41;
                            level = 80;
                        }
                        else if (120 >= itemLevel)
                        {
                            levelmin = 81;
                            level = 120;
                        }
                        else
                        {
                            levelmin = 81;
                            level = 120;
                        }

                        ///////해당 레벨이 등록되어 있는지 판별
                        bool kind = levelCategory.TryGetValue(level, out idx);

                        ////미등록 되었다면 새로 등록
                        if (kind == false)
                        {
                            ////레벨 카테고리 등록 갯수 <=== 레벨 최대 갯수
                            if (3 <= levelCategory.Count())
                            {

                                List<int> category = new List<int>();
                                foreach (KeyValuePair<int, int> levelitem in levelCategory)
                                {
                                    category.Add(levelitem.Key);
                                }

                                ////갯수 오버시 처리 구문
                                Logic.NTable.NFlyweight.NShop.ShopList.Static.Error.LinkFail("ShopList - [Index : " + f.Expiration.Code.Value + "] Level Kind is Max Count Over [Regist Level : " 
                                    + category[0] + ", " 
                                    + category[1] + ", "
                                    + category[2] + ", "
                                    + category[3] + "] [Insert Level : " 
                                    + level + "]",
                                "[Level Kind is Max Count(5) Over - Count:" + f.ShopItemTree.Count() + "]",
                                "[레벨 값이 상이한것이 탭의 한도을 넘었습니다. 최대개수는 5개 입니다. - 현재값:"
                                    + f.ShopItemTree.Count() + "]");
                                continue;
                                
                            }

                            // Tab numbers follow the order in which buckets first appear in the
                            // sorted list. For Equip, which is sorted by level, levels 35, 50 and
                            // 90 give tabs 0, 1 and 2.
                            idx = id++;
                            levelCategory.Add(level, idx);
                        }
                        ////등록된 아이템 정보를 가져우기
                        Flyweight.SellItemData SellItemSortTree = null;
                        // idx is either the existing tab number or the one just assigned. The
                        // first item of a tab creates its SellItemData with the bucket bounds.
                        kind = f.ShopItemTree.TryGetValue(idx, out SellItemSortTree);

                        ///레벨에 대한 첫번째 등록은 객체 생성
                        if (kind == false)
                        {
                            SellItemSortTree = new Flyweight.SellItemData();
                            SellItemSortTree.Level = level;
                            SellItemSortTree.MinLevel = levelmin;
                            SellItemSortTree.SellItemList.Add(sellData);

                            f.ShopItemTree.Add(idx, SellItemSortTree);
                        }
                        //등록된 레벨이라면 아이템 추가
                        else
                        {
                            SellItemSortTree.SellItemList.Add(sellData);
                        }
                    }

                    #endregion
                }
                //황금잎 거래 아이템
                else if (f.ShopType.Value.Equals("GoldLeaf"))
                {
                    #region New 코드
                    // GoldLeaf follows the ItemShop steps with three differences. Items must have
                    // BuyType GoldLeaf, they are not added to MethoItemTree, and levels are split
                    // into bands with upper bounds 40, 60, 80, 100 and 120.
                    Flyweight.ItemKind sellItemsKind = Flyweight.ItemKind.None;
                    List<Flyweight.SellItem> spawnSellItem = new List<Flyweight.SellItem>();

                    var i = 0;
                    ////아이템 판매 탭 타입 정렬
                    foreach (Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item item in l.Items)
                    {
                        #region Error 처리 구문
                        if (!item.BuyType.Text.Equals("GoldLeaf"))
                        {
                            Logic.NTable.NFlyweight.NShop.ShopList.Static.Error.LinkFail("ShopList - BuyType",
                                "ShopType is GoldLeaf -> items.BuyType == GoldLeaf(" + item.BuyType.Value + ")",
                                "ShopType 이 GoldLeaf 라면 items.BuyType 의 값이 GoldLeaf 입니다.(현재값:"
                                + item.BuyType.Value + ")");
                            i++;
                            continue;
                        }
                        #endregion
                        //판매 아이템 종류 체크
                        Flyweight.ItemKind itemKind = Flyweight.ItemKind.None;
                        if (item.ItemCode.Equip.Null == false)
                        {
                            itemKind = Flyweight.ItemKind.Equip;
                        }
                        else if (item.ItemCode.Potion.Null == false || item.ItemCode.Return.Null == false || item.ItemCode.Warp.Null == false || item.ItemCode.Pet.Null == false || item.ItemCode.PetEquip.Null == false)
                        {
                            itemKind = Flyweight.ItemKind.Potion_Upgrade_Return_Warp_Pet_PetEquip;
                        }
                        else
                        {
                            itemKind = Flyweight.ItemKind.Etc;
                        }
                        // Items of a different kind are reported and skipped exactly as in
                        // ItemShop.
                        if (itemKind != sellItemsKind)
                        {
                            if (sellItemsKind != Flyweight.ItemKind.None)
                            {
                                Logic.NTable.NFlyweight.NShop.ShopList.Static.Error.LinkFail("[ShopList - Index : " + f.Expiration.Code.Value + ", Code : " + l.Expiration.Code.Value + "]"
                                    , "[Only one type can be sold.(Items available for sale : " + sellItemsKind.ToString() + ")(Other products : " + itemKind.ToString() + ")]"
                                    , "[한 개의 종류만 판매할수 있습니다.(현재 판매중인 상품 : " + sellItemsKind.ToString() + ")(다른 상품 :" + itemKind.ToString() + ")]");
                                i++;
                                continue;
                            }
                            else
                            {
                                sellItemsKind = itemKind;
                            }
                        }
                        Flyweight.SellItem sellItem = new Flyweight.SellItem();
                        sellItem.ItemKind = sellItemsKind;
                        sellItem.Index = i;
                        sellItem.itemData = item;

                        spawnSellItem.Add(sellItem);

                        i++;
                    }
                    //아이템 판매 탭 타입 정렬
                    #region 아이템 정렬
                    if (sellItemsKind == Flyweight.ItemKind.Equip)
                    {
                        spawnSellItem.Sort(new Flyweight.EquipItemSort());
                    }
                    else if (sellItemsKind == Flyweight.ItemKind.Potion_Upgrade_Return_Warp_Pet_PetEquip)
                    {
                        spawnSellItem.Sort(new Flyweight.Potion_Upgrade_Return_Warp_Pet_PetEquipItemSort());
                    }
                    #endregion
                    // No lower bound is tracked here, so MinLevel stays 0 in GoldLeafItemTree
                    // entries.
                    int id = 0;
                    int idx = 0;
                    int level = 0;
                    Dictionary<int, int> levelCategory = new Dictionary<int, int>();
                    foreach (Flyweight.SellItem sellData in spawnSellItem)
                    {
                        /////레벨을 판별
                        int itemLevel = 0;
                        if (sellData.itemData.ItemCode.Equip.Null == false)
                        {
                            itemLevel = sellData.itemData.ItemCode.Equip.Level;
                        }
                        else if (sellData.itemData.ItemCode.Potion.Null == false)
                        {
                            itemLevel = sellData.itemData.ItemCode.Potion.Level;
                        }
                        else if (sellData.itemData.ItemCode.Return.Null == false)
                        {
                            itemLevel = sellData.itemData.ItemCode.Return.Level;
                        }
                        else if (sellData.itemData.ItemCode.Warp.Null == false)
                        {
                            itemLevel = sellData.itemData.ItemCode.Warp.Level;
                        }
                        else if (sellData.itemData.ItemCode.Pet.Null == false)
                        {
                            itemLevel = sellData.itemData.ItemCode.Pet.Level;
                        }
                        else if (sellData.itemData.ItemCode.PetEquip.Null == false)
                        {
                            itemLevel = sellData.itemData.ItemCode.PetEquip.Level;
                        }
                        else itemLevel = 1;

                        // Levels above 120 share the 120 tab. For example, a level-75 item goes to
                        // the 80 tab and a level-41 item to the 60 tab.
                        if (40 >= itemLevel)
                        {
                            level = 40;
                        }
                        else if (60 >= itemLevel)
                        {
                            level = 60;
                        }
                        else if (80 >= itemLevel)
                        {
                            level = 80;
                        }
                        else if (100 >= itemLevel)
                        {
                            level = 100;
                        }
                        else if (120 >= itemLevel)
                        {
                            level = 120;
                        }
                        else
                        {
                            level = 120;
                        }

                        ///////해당 레벨이 등록되어 있는지 판별
                        bool kind = levelCategory.TryGetValue(level, out idx);

                        ////미등록 되었다면 새로 등록
                        if (kind == false)
                        {
                            ////레벨 카테고리 등록 갯수 <=== 레벨 최대 갯수
                            if (5 <= levelCategory.Count())
                            {
                                List<int> category = new List<int>();
                                foreach (KeyValuePair<int, int> levelitem in levelCategory)
                                {
                                    category.Add(levelitem.Key);
                                }

                                ////갯수 오버시 처리 구문
                                Logic.NTable.NFlyweight.NShop.ShopList.Static.Error.LinkFail("ShopList - [Index : " + f.Expiration.Code.Value + "] Level Kind is Max Count Over [Regist Level : " 
                                    + category[0] + ", " 
                                    + category[1] + ", "
                                    + category[2] + ", "
                                    + category[3] + ", "
                                    + category[4] + "] [Insert Level : " 
                                    + level + "]",
                                "[Level Kind is Max Count(5) Over - Count:" + f.GoldLeafItemTree.Count() + "]",
                                "[레벨 값이 상이한것이 탭의 한도을 넘었습니다. 최대개수는 5개 입니다. - 현재값:"
                                    + f.GoldLeafItemTree.Count() + "]");
                                continue;
                            }

                            // Same first-appearance tab numbering as ItemShop, giving keys 0 to 4.
                            idx = id++;
                            levelCategory.Add(level, idx);
                        }
                        ////등록된 아이템 정보를 가져우기
                        Flyweight.SellItemData SellItemSortTree = null;
                        kind = f.GoldLeafItemTree.TryGetValue(idx, out SellItemSortTree);

                        ///레벨에 대한 첫번째 등록은 객체 생성
                        if (kind == false)
                        {
                            SellItemSortTree = new Flyweight.SellItemData();
                            SellItemSortTree.Level = level;
                            SellItemSortTree.SellItemList.Add(sellData);

                            f.GoldLeafItemTree.Add(idx, SellItemSortTree);
                        }
                        //등록된 레벨이라면 아이템 추가
                        else
                        {
                            SellItemSortTree.SellItemList.Add(sellData);
                        }
                    }
                    #endregion
                }
                //무릉 아이템
                else if (f.ShopType.Value.Equals("Mureung"))
                {
                    #region New 코드
                    // Mureung rows require BuyType Mureung and a non-null ItemCode. Accepted items
                    // go to MethoItemTree and to a single tab.
                    Flyweight.ItemKind sellItemsKind = Flyweight.ItemKind.None;
                    List<Flyweight.SellItem> spawnSellItem = new List<Flyweight.SellItem>();

                    var i = 0;
                    ////아이템 판매 탭 타입 정렬
                    foreach (Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item item in l.Items)
                    {
                        #region Error 처리 구문
                        if (!item.BuyType.Text.Equals("Mureung"))
                        {
                            Logic.NTable.NFlyweight.NShop.ShopList.Static.Error.LinkFail("ShopList - BuyType",
                                "ShopType is ItemShop -> items.BuyType == Mureung(" + item.BuyType.Value + ")",
                                "ShopType 이 Mureung 이라면 items.BuyType 의 값이 Mureung 입니다.(현재값:"
                                + item.BuyType.Value + ")");
                            i++;
                            continue;
                        }
                        // Items with no ItemCode are reported and skipped. Unlike the BuyType
                        // rejection, i is not advanced here.
                        if (item.ItemCode == null)
                        {
                            Logic.NTable.NFlyweight.NShop.ShopList.Static.Error.LinkFail("ShopList - ItemCode(null)",
                                "ShopType is ItemShop -> items.BuyType == Mureung(" + item.BuyType.Value + ")",
                                "item.Name(" + item.Name + ")"
                                );
                            continue;
                        }
                        #endregion

                        Flyweight.SellItem sellItem = new Flyweight.SellItem();
                        // sellItemsKind never changes in this branch, so every entry carries None,
                        // neither sort below runs and items keep table order.
                        sellItem.ItemKind = sellItemsKind;
                        sellItem.Index = i;
                        sellItem.itemData = item;

                        spawnSellItem.Add(sellItem);

                        f.MethoItemTree.Add(i, item);

                        i++;
                    }
                    //아이템 판매 탭 타입 정렬
                    #region 아이템 정렬
                    if (sellItemsKind == Flyweight.ItemKind.Equip)
                    {
                        spawnSellItem.Sort(new Flyweight.EquipItemSort());
                    }
                    else if (sellItemsKind == Flyweight.ItemKind.Potion_Upgrade_Return_Warp_Pet_PetEquip)
                    {
                        spawnSellItem.Sort(new Flyweight.Potion_Upgrade_Return_Warp_Pet_PetEquipItemSort());
                    }
                    #endregion
                    // idx stays 0, with level 40 and minlevel 0, so every item lands in
                    // ShopItemTree[0], a single tab with bounds 0 to 40.
                    int idx = 0;
                    int minlevel = 0;
                    int level = 40;
                    foreach (Flyweight.SellItem sellData in spawnSellItem)
                    {
                        ////등록된 아이템 정보를 가져우기
                        Flyweight.SellItemData SellItemSortTree = null;
                        bool kind = f.ShopItemTree.TryGetValue(idx, out SellItemSortTree);

                        ///레벨에 대한 첫번째 등록은 객체 생성
                        if (kind == false)
                        {
                            SellItemSortTree = new Flyweight.SellItemData();
                            SellItemSortTree.Level = level;
                            SellItemSortTree.MinLevel = minlevel;
                            SellItemSortTree.SellItemList.Add(sellData);

                            f.ShopItemTree.Add(idx, SellItemSortTree);
                        }
                        //등록된 레벨이라면 아이템 추가
                        else
                        {
                            SellItemSortTree.SellItemList.Add(sellData);
                        }
                    }
                    #endregion
                }
                else
                {
                    // Any other ShopType value, compared case-sensitively, is only reported, and
                    // the row's trees stay empty.
                    Logic.NTable.NFlyweight.NShop.ShopList.Static.Error.LinkFail("ShopList - BuyType",
                                "ShopType is Not Value[Shop or GoldLeaf] [Value:"+ f.ShopType.Value+"]",
                                "ShopType 이 잘못 되었습니다.[입력- Shop or GoldLeaf] [현재값:" + f.ShopType.Value+ "]");
                }
            }

            /// <summary>
            /// Entry point for linking. It reads CodeTree as it stands at the first call, so client
            /// rows must all be loaded before then.
            /// </summary>
            internal void UpdateLink()
            {
                if (link)
                    return;
                link = true;
                // Each CodeTree entry is the head of the chain for one code, and the logic
                // container is searched with that same code.
                foreach (KeyValuePair<string, Logic.NTable.NSubFlyweight.Expiration.Flyweight> item in Instance.ExpirationContainer.CodeTree)
                {
                    var e = item.Value;
                    var logicExpiration = Logic.NTable.NFlyweight.NShop.ShopList.Static.Instance.ExpirationContainer.Search(e.Code.Value);

                    // Nodes are paired by position, and the walk stops when either chain ends.
                    // Surplus rows on the longer side stay unlinked, and a code missing on the
                    // logic side links nothing.
                    for (var flyweight = e; flyweight != null && logicExpiration != null; flyweight = flyweight.next, logicExpiration = logicExpiration.next)
                    {
                        this.updateLink(flyweight, logicExpiration);
                    }
                }
            }
            #endregion

        }
    }
}
