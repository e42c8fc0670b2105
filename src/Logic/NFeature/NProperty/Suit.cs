/*
 * Tracks the equipment one character wears, keyed by item number, and derives state from it as
 * items come and go. Insert and Remove keep the slot tree in step with per-set bundles that record
 * which pieces of each set are present, and with the vehicle, chair, sealed-gear and damage-skin
 * flags. Deserialize feeds each read item through Insert and then rescans all slots.
 * DeserializeView builds a lighter slot tree from bare item indices without touching sets or
 * flags. When this instance is the local user's suit, insertions and removals are also mirrored
 * into the shared expiry tracker.
 */
namespace Logic.NFeature.NProperty
{
    using System.Collections.Generic;
    using Logic.NTable.NFlyweight;
    using Logic.NTable.NFlyweight.NItem;
    using NTable.NFlyweight.NItem;
    using Item = Logic.NFeature.Item;
    using static NSystem.Static;

    using System.Xml;
    using ViewItem = Logic.NTable.NFlyweight.NItem.Item;

    /// <summary>
    /// 장착 아이템 대여/소유 군집을 정보를 갖는 엔티티
    /// </summary>
    /// <remarks>
    /// 자신의 장착 아이템 배열과 다른 사람들의 장착 아이템 배열을 자료구조 형태로 가지고 있고, View모듈에서 외형정보(장착 아이템 배열)가 필요할 때, 정보를 리턴한다.
    /// </remarks>
    public class Suit
    {
        /// <summary>
        /// Skin taken from the pair flyweight of a slot whose parts code is StringRef.DamageSkin.
        /// It is null when no such slot exists or the pair is not the client item type. Remove and
        /// both deserializers rebuild it from scratch.
        /// </summary>
        public ClientLogic.Table.NFlyweight.NItem.DamageSkin.Flyweight DamageSkin;

        /// <summary>탑승물 타입</summary>
        private VehicleType rideType;

        /// <summary>탈것 장착 여부</summary>
        private bool equipVehicle;

        /// <summary>의자 장착 여부</summary>
        private bool equipChair;

        /// <summary>세트 아이템에 의한 탈것</summary>
        private NTable.NFlyweight.NItem.Item.BinaryFlyweight setItemVehicle;

        /// <summary>대여/소유 군집의 아이템 정보</summary>
        private Dictionary<ulong, Slot> slotTree = new Dictionary<ulong, Slot>( );

        /// <summary>장착된 아이템 리스트</summary>
        private List<Slot> viewList = new List<Slot>( );

        /// <summary>가짜옷 리스트</summary>
        private List<Slot> fakeViewList = new List<Slot>( );

        /// <summary>세트 아이템 트리</summary>
        private Dictionary<SetItems.BinaryFlyweight, SetItemBundle> setItemsTree = new Dictionary<SetItems.BinaryFlyweight, SetItemBundle>( );

        /// <summary>Gets the slot tree.</summary>
        /// <value>The slot tree.</value>
        /// <remarks>대여/소유 군집의 아이템 정보</remarks>
        public Dictionary<ulong/*ItemNo*/, Slot/*Item*/> SlotTree { get { return this.slotTree; } }

        /// <summary>
        /// 장착된 아이템 리스트
        /// </summary>
        /// <value>The list.</value>
        /// <remarks>조회용 aDP를 만들기 위한 정보</remarks>
        public List<Slot> ViewList { get { return this.viewList; } }

        /// <summary>
        /// 패킷 무조건 다시 받아야 하는 가짜옷 리스트
        /// 알림셋에서만 쓰임 따로 바인딩 처리 없으며 기능도 없음
        /// </summary>
        public List<Slot> FakeViewList { get { return this.fakeViewList; } }

        /// <summary>소유 군집 유저가 파괴된 장비를 장착하고 있는지 여부 확인</summary>
        public bool HasDestroyedSuit { get; set; }

        /// <summary>
        /// 세트 아이템 트리(BFyweight, 보유한 장비 세트 아이템 개수)
        /// </summary>
        /// <value>The set item tree.</value>
        /// <remarks>
        /// 장착중인 아이템 중 세트 아이템의 보유 현황
        /// 소/대여 군집이 변경되었을 때 변경됨
        /// </remarks>
        public Dictionary<SetItems.BinaryFlyweight, SetItemBundle> SetItemsTree { get { return this.setItemsTree; } }

        /// <summary>Gets or sets the type of the ride.</summary>
        /// <value>The type of the ride.</value>
        public VehicleType RideType { get { return this.rideType; } set { this.rideType = value; } }

        /// <summary>Gets a value indicating whether [equip vehicle].</summary>
        public bool EquipVehicle { get { return this.equipVehicle; } }

        /// <summary>Gets a value indicating whether [equip chair].</summary>
        public bool EquipChair { get { return this.equipChair; } }

        /// <summary>
        /// 장착된 탈것 번호 획득
        /// </summary>
        /// <value>The set item vehicle.</value>
        /// <remarks>소유 아이템 중, 세트 아이템에 의한 탈것을 장착하고 있는가? 탈 것이 하나일 수도 있으니 꺼내보자.</remarks>
        public NTable.NFlyweight.NItem.Item.BinaryFlyweight SetItemVehicle
        {
            // Walks each set and its combinations in enumeration order. It takes the vehicle of
            // every combination whose Condition does not exceed the set's valid piece count, and
            // stops at the first combination that does. With 3 valid pieces and conditions 2, 3,
            // 5, the vehicle of the condition-3 combination is kept. The cached field is reset on
            // every read, so the result follows current expiry times.
            get
            {
                this.setItemVehicle = null;

                var setItemsTreeEnumerator = this.setItemsTree.GetEnumerator( );
                while ( setItemsTreeEnumerator.MoveNext( ) )
                {
                    var kv = setItemsTreeEnumerator.Current;

                    NTable.NFlyweight.NItem.SetItems.BinaryFlyweight itemsImpl = kv.Key;
                    int validitemsCount = kv.Value.GetValidCount( );
                    var combinationEnumerator = itemsImpl.Combination.GetEnumerator( );
                    while ( combinationEnumerator.MoveNext( ) )
                    {
                        var combination = combinationEnumerator.Current;
                        if ( validitemsCount < combination.Condition )
                        {
                            break;
                        }

                        this.setItemVehicle = combination.Vehicle;
                    }

                    // Only a non-null vehicle left after the combination loop ends the search.
                    // Otherwise the next set in the tree is tried.
                    if ( null != this.setItemVehicle )
                    {
                        break;
                    }
                }

                return this.setItemVehicle;
            }
        }


        /// <summary>
        /// Clears this instance.
        /// </summary>
        /// <remarks>모든 정보 삭제</remarks>
        public void Clear( )
        {
            // Resets the slots, set bundles, vehicle and chair flags, and ride type. viewList,
            // fakeViewList, DamageSkin and HasDestroyedSuit are left as they are.
            this.slotTree.Clear( );

            this.setItemsTree.Clear( );

            this.equipVehicle = false;
            this.setItemVehicle = null;
            this.equipChair = false;

            // 장착 탑승물 초기화
            this.rideType = VehicleType.None;
        }

        /// <summary>Inserts the specified item.</summary>
        /// <param name="item">The item.</param>
        /// <param name="slotOffset">The slot offset.</param>
        public void Insert( Item item, byte slotOffset )
        {
            // Inserting an ItemNo that is already present logs an error, leaves a breadcrumb and
            // returns before any flag, bundle or expiry entry changes. The first slot and its
            // offset stay in place.
            Slot slot;
            slot = new Slot( );
            slot.Offset = slotOffset;
            slot.Item = item;

            // 같은거 들어가서 뻑잡을수 있다?
            if ( this.slotTree.ContainsKey( slot.Item.Base.ItemNo ) )
            {
                string msg = string.Format( "{0}({1}) already exists in slotTree.", slot.Item.Base.ItemNo, slot.Item.Base.Flyweight.Code );
                UnityEngine.Debug.LogError( msg );
                Swift.Infra.Trace.Breadcrumb( msg );
                return;
            }
            else
            {
                this.slotTree.Add( slot.Item.Base.ItemNo, slot );
            }

            // Insert only ever sets HasDestroyedSuit to true. Setting it back to false is left to
            // Remove and Deserialize, which rescan every slot.
            if ( null != item.Equip
                && true == item.Equip.IsSealed )
            {
                this.HasDestroyedSuit = true;
            }

            // A later damage-skin item overwrites an earlier one, so with several present the last
            // one inserted wins until the next rescan.
            if ( StringRef.DamageSkin == item.Base.Flyweight.Equip.Parts.Code.Value )
            {
                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight parts = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                if ( null != parts )
                {
                    this.DamageSkin = parts.DamageSkin.SkinFlyweight;
                }
            }

            // 탈것/의자 장비인가 어떤가?
            if ( false == item.Base.Flyweight.Vehicle.Null )
            {
                // Non-null vehicle data marks either a ride or a chair, and its Chair value
                // decides which of the two flags becomes true.
                if ( false == item.Base.Flyweight.Vehicle.Chair )
                { // 탈것
                    this.equipVehicle = true;
                }
                else
                { // 의자
                    this.equipChair = true;
                }
            }

            // 세트 아이템 확인
            var setItemsEnumerator = item.Base.Flyweight.Equip.SetItemsList.GetEnumerator( );
            // The item is added to a bundle for every set it belongs to, and a bundle is created
            // on first use. An item listed in two sets appears in both bundles.
            while ( setItemsEnumerator.MoveNext( ) )
            {
                var setItemsImpl = setItemsEnumerator.Current;
                bool find = this.setItemsTree.ContainsKey( setItemsImpl );
                if ( find == true )
                {
                    this.setItemsTree[setItemsImpl].Insert( item );
                }
                else
                {
                    var setItems = new SetItemBundle( );
                    setItems.Insert( item );

                    this.setItemsTree.Add( setItemsImpl, setItems );
                }
            }

            // A reference comparison against the local user's suit. Suits held for other
            // characters are never registered for expiry.
            if ( Logic.Static.Entity.User.Property.Suit == this )
            { // 다른 유저 장착중인 장비와 동일한 아이템일수도 있으니 확인
                NExpirePeriod.Static.ExpirePeriod.Insert( NExpirePeriod.ExpirePeriod.Place.Suit, item );
            }
        }

        /// <summary>Removes the specified item no.</summary>
        /// <param name="itemNo">The item no.</param>
        /// <param name="offset">The offset.</param>
        /// <returns>Item.</returns>
        public Item Remove( ulong itemNo, out byte offset )
        {
            // Offset is zeroed first, so a miss returns null with offset 0 and leaves all other
            // state unchanged.
            offset = 0;

            Slot slot;
            bool find =
                this.slotTree.TryGetValue( itemNo, out slot );
            if ( false == find )
            {
                return null;
            }

            this.slotTree.Remove( itemNo );

            // The set list comes from the item's flyweight, the same list Insert used, so every
            // set found here should already have a bundle, as the assertion checks.
            IList<NTable.NFlyweight.NItem.SetItems.BinaryFlyweight> setItemsList = slot.Item.Base.Flyweight.Equip.SetItemsList;

            // Clears the item's IsEquipLevelHigh flag as the item leaves the suit.
            if ( slot.Item.Equip != null )
                slot.Item.Equip.IsEquipLevelHigh = false;

            // 세트 아이템에서 현재 아이템 제거
            foreach ( NTable.NFlyweight.NItem.SetItems.BinaryFlyweight setItemsImpl in setItemsList )
            {
                bool find2 = this.setItemsTree.ContainsKey( setItemsImpl );
                Swift.Infra.Trace.Assert( true == find2 );
                this.setItemsTree[setItemsImpl].Remove( slot.Item );

                // 내용이 없으면 지우자.
                if ( 0 >= this.setItemsTree[setItemsImpl].GetCount( ) )
                {
                    // A bundle that drops to no pieces is removed, so SetItemsTree holds only sets
                    // with at least one worn piece.
                    this.setItemsTree.Remove( setItemsImpl );
                }
            }

            // Both values are derived again from the remaining slots. With two sealed items worn,
            // removing one still leaves HasDestroyedSuit true after the scan.
            this.HasDestroyedSuit = false;
            this.DamageSkin = null;

            // 장착 아이템들을 루프 돌면서
            foreach ( KeyValuePair<ulong, Slot> element in this.slotTree )
            {
                if ( null == element.Value.Item.Equip )
                    continue;

                // 외형스킨 루프
                if ( StringRef.DamageSkin == element.Value.Item.Base.Flyweight.Equip.Parts.Code.Value )
                {
                    ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight parts = element.Value.Item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                    if ( null != parts )
                    {
                        this.DamageSkin = parts.DamageSkin.SkinFlyweight;
                    }
                }

                // 소유하고 있는 아이템 하나만 파괴된 옷을 입고있으면 체크
                if ( null != element.Value.Item.Equip
                    && true == element.Value.Item.Equip.IsSealed )
                {
                    this.HasDestroyedSuit = true;
                }
            }

            // 탈것/의자 장비인가 어떤가?
            if ( false == slot.Item.Base.Flyweight.Vehicle.Null )
            {
                // The flag is cleared based only on the removed item's own vehicle data; the
                // remaining slots are not checked.
                if ( false == slot.Item.Base.Flyweight.Vehicle.Chair )
                {
                    this.equipVehicle = false;
                }
                else
                {
                    this.equipChair = false;
                }
            }

            if ( Logic.Static.Entity.User.Property.Suit == this )
            { // 다른 유저 장착중인 장비와 동일한 아이템일수도 있으니 확인
                NExpirePeriod.Static.ExpirePeriod.Remove( itemNo );
            }

            // Offset is read from the stored slot so the caller learns where the item sat.
            offset = slot.Offset;

            return slot.Item;
        }



        /// <summary>
        /// Does not clear existing state itself; DeserializeEnter calls Clear first. Reads a ushort
        /// count, then for each entry a slot offset byte followed by an item record. Each item goes
        /// through Insert, so sets, flags and expiry registration match a live insert.
        /// </summary>
        public void Deserialize( Swift.Infra.IO.AReader reader )
        {
            bool result;

            ushort countOfList;
            result = reader.Read( out countOfList );
            Swift.Infra.Trace.Assert( true == result );

            for ( ushort i = 0; i < countOfList; i++ )
            {
                byte slotOffset;
                result = reader.Read( out slotOffset );
                Swift.Infra.Trace.Assert( true == result );

                Item item = new Item( reader );
                item.IsNew = false;

                this.Insert( item, slotOffset );
            }

            // Insert can only raise HasDestroyedSuit and overwrite DamageSkin, so both are reset
            // and derived from the full slot tree once loading ends. Items with no Equip data are
            // skipped.
            this.HasDestroyedSuit = false;
            this.DamageSkin = null;

            // 장착 아이템들을 루프 돌면서
            foreach ( KeyValuePair<ulong, Slot> element in this.slotTree )
            {
                if ( null == element.Value.Item.Equip )
                    continue;

                // 외형스킨 루프
                if ( StringRef.DamageSkin == element.Value.Item.Base.Flyweight.Equip.Parts.Code.Value )
                {
                    ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight parts = element.Value.Item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                    if ( null != parts )
                    {
                        this.DamageSkin = parts.DamageSkin.SkinFlyweight;
                    }
                }

                // 소유하고 있는 아이템 하나만 파괴된 옷을 입고있으면 체크
                if ( null != element.Value.Item.Equip
                    && true == element.Value.Item.Equip.IsSealed )
                {
                    this.HasDestroyedSuit = true;
                }
            }
        }



        public void DeserializeEnter( Swift.Infra.IO.AReader reader )
        {
            // Clear runs first because Deserialize adds to the existing slots, and Insert drops
            // item numbers already present.
            this.Clear( );
            this.Deserialize( reader );
        }

        /// <summary>
        /// Reads a ushort count, then one ushort item index per entry, and builds each item from
        /// the index alone. Slots are keyed by position 0, 1, 2 and so on rather than by ItemNo,
        /// and keep offset 0. Insert is bypassed, so set bundles, vehicle flags, HasDestroyedSuit
        /// and expiry tracking are left untouched.
        /// </summary>
        public void DeserializeView( Swift.Infra.IO.AReader reader )
        {
            this.Clear( );

            bool result;

            ushort countOfList;
            result = reader.Read( out countOfList );
            Swift.Infra.Trace.Assert( true == result );

            for ( ushort i = 0; i < countOfList; i++ )
            {
                ushort itemIndex;
                result = reader.Read( out itemIndex );
                Swift.Infra.Trace.Assert( true == result );

                Item item = new Item( itemIndex );

                Slot slot;
                slot = new Slot( );
                slot.Item = item;

                this.slotTree.Add( ( ulong ) i, slot );
            }

            this.DamageSkin = null;

            foreach ( KeyValuePair<ulong, Slot> element in this.slotTree )
            {
                Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemflyweight = element.Value.Item.Base.Flyweight;

                // An item built from an index with no table entry may have no flyweight, and such
                // slots are skipped.
                if ( null == itemflyweight )
                    continue;

                if ( StringRef.DamageSkin == itemflyweight.Equip.Parts.Code.Value )
                {
                    ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight parts = itemflyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                    if ( null != parts )
                    {
                        this.DamageSkin = parts.DamageSkin.SkinFlyweight;
                    }
                    // Stops at the first damage-skin slot even when its pair is not the client
                    // item type, which leaves DamageSkin null in that case.
                    break;
                }
            }
        }

        /// <summary>
        /// Each slot becomes its own element holding its SlotIndex followed by the item's own XML.
        /// </summary>
        public void Serialize( System.Xml.XmlWriter xmlWriter )
        {
            using ( new XmlFormatter( xmlWriter, this ) )
            {
                foreach ( KeyValuePair<ulong, Slot> element in this.slotTree )
                {
                    using ( XmlFormatter elementRoot = new XmlFormatter( xmlWriter, this ) )
                    {
                        elementRoot.Write( "SlotIndex", element.Value.Offset );
                        element.Value.Item.Serialize( xmlWriter );
                    }
                }
            }
        }

        /// <summary>
        /// 모든 스타포스 깎은 성급
        /// </summary>
        public int GetStarForceCount( )
        {
            // Sums DefaultFlyweight.Level over slots that have both Equip and DefaultFlyweight,
            // skipping flyweight index 11873. Levels 10 and 15 plus a slot without
            // DefaultFlyweight give 25, and an empty suit gives 0.
            int totalForceCount = 0;
            foreach ( KeyValuePair<ulong, Slot> element in this.slotTree )
            {
                if ( null != element.Value.Item.Equip
                    && null != element.Value.Item.Equip.DefaultFlyweight )
                {
                    if ( element.Value.Item.Base.Flyweight.Index == 11873 ) // 웬돌피치 
                        continue;
                    int itemForceCount = element.Value.Item.Equip.DefaultFlyweight.Level;
                    totalForceCount += itemForceCount;
                }
            }

            return totalForceCount;
        }

        /// <summary>
        /// Struct Slot.
        /// </summary>
        public struct Slot
        {
            /// <summary>The offset.</summary>
            public byte Offset;

            /// <summary>The item.</summary>
            public Item Item;
        }

        /// <summary>
        /// SetItem Bundle (리플렉션용)
        /// </summary>
        public class ViewSetItemBundle
        {
            /// <summary>
            /// Maps each view flyweight to how many times it was inserted. GetCount returns the
            /// number of distinct flyweights, not that total.
            /// </summary>
            private Dictionary<ViewItem.BinaryFlyweight, int> tree = new Dictionary<ViewItem.BinaryFlyweight, int>();

            public ViewSetItemBundle()
            {
                VisibleEffect = true;
            }

            public bool VisibleEffect { get; set; }

            public int GetCount()
            {
                return tree.Count;
            }

            /// <summary>Inserts the specified item.</summary>
            /// <param name="itemFlyweight">The item flyweight.</param>
            public void Insert(ViewItem.BinaryFlyweight itemFlyweight)
            {
                // Inserting the same flyweight twice stores 2. One Remove brings it to 1, and a
                // second removes the key.
                var find = tree.ContainsKey(itemFlyweight);
                if (find == true)
                {
                    ++tree[itemFlyweight];
                }
                else
                {
                    tree.Add(itemFlyweight, 1);
                }
            }

            /// <summary>Removes the specified item.</summary>
            /// <param name="itemFlyweight">The item flyweight.</param>
            public void Remove(ViewItem.BinaryFlyweight itemFlyweight)
            {
                // The assertion expects the flyweight to be present. The decrement uses the
                // Dictionary indexer, which throws KeyNotFoundException for a missing key.
                var find = tree.ContainsKey(itemFlyweight);
                Swift.Infra.Trace.Assert(true == find);

                --tree[itemFlyweight];

                if (0 >= tree[itemFlyweight])
                {
                    tree.Remove(itemFlyweight);
                }
            }

            /// <summary>
            /// ViewItemFlyweight 있는가?
            /// </summary>
            /// <param name="flyweight"></param>
            /// <returns></returns>
            public bool IsContains(ViewItem.BinaryFlyweight flyweight)
            {
                return tree.ContainsKey(flyweight);
            }
        }

        /// <summary>
        /// SetItemBundle(외형 때문에 아이템 인덱스식으로 해야 할것 같아...)
        /// </summary>
        public class SetItemBundle
        {
            /// <summary>
            /// Groups the worn pieces of one set by item flyweight, each with its own BundleItem
            /// holding the actual items by ItemNo.
            /// </summary>
            private Dictionary<NTable.NFlyweight.NItem.Item.BinaryFlyweight, BundleItem> tree = new Dictionary<NTable.NFlyweight.NItem.Item.BinaryFlyweight, BundleItem>( );

            public SetItemBundle( )
            {
                this.VisibleEffect = true;
            }

            public bool VisibleEffect { get; set; }

            /// <summary>Gets the count.</summary>
            /// <returns>System.Int32.</returns>
            public int GetCount( )
            {
                return this.tree.Count;
            }

            /// <summary>Gets the count.</summary>
            /// <returns>System.Int32.</returns>
            public int GetValidCount( )
            {
                // Counts flyweights with at least one valid item, so two copies of the same piece
                // count once. This is the number SetItemVehicle compares against each
                // combination's Condition.
                int count = 0;
                var itemsEnumerator = this.tree.GetEnumerator( );
                while ( itemsEnumerator.MoveNext( ) )
                {
                    var itemsIter = itemsEnumerator.Current;
                    int value = itemsIter.Value.GetValidCount( );
                    if ( 0 < value )
                    {
                        ++count;
                    }
                }

                return count;
            }

            /// <summary>Inserts the specified item.</summary>
            /// <param name="item">The item.</param>
            public void Insert( Item item )
            {
                NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight = item.Base.Flyweight;
                BundleItem bundleItem = null;

                bool find = this.tree.TryGetValue( flyweight, out bundleItem );
                if ( true == find )
                {
                    bundleItem.Insert( item );
                }
                else
                {
                    bundleItem = new BundleItem( );
                    bundleItem.Insert( item );

                    this.tree.Add( flyweight, bundleItem );
                }
            }

            /// <summary>Removes the specified item.</summary>
            /// <param name="item">The item.</param>
            public void Remove( Item item )
            {
                NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight = item.Base.Flyweight;
                BundleItem bundleItem = null;

                bool find = this.tree.TryGetValue( flyweight, out bundleItem );
                Swift.Infra.Trace.Assert( true == find );

                // The flyweight entry is dropped only once its last item is removed.
                bundleItem.Remove( item );

                if ( 0 >= bundleItem.GetCount( ) )
                {
                    this.tree.Remove( flyweight );
                }
            }

            /// <summary>있는거임?</summary>
            /// <param name="flyweight"></param>
            /// <returns></returns>
            public bool IsContains( NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight )
            {
                return this.tree.ContainsKey( flyweight );
            }
            /// <summary>번들</summary>
            public class BundleItem
            {
                /// <summary>
                /// Items of one flyweight, keyed by ItemNo. Insert uses Add, so a repeated ItemNo
                /// throws ArgumentException.
                /// </summary>
                public Dictionary<ulong, Item> Tree = new Dictionary<ulong, Item> ( );

                public int GetCount( )
                {
                    return this.Tree.Count;
                }

                public int GetValidCount( )
                {
                    int count = 0;
                    // An item counts as valid when its period is infinite, when TermDate is
                    // nonzero, or when the time from ServerTime.LocalTime is at or before EndTime.
                    // Only the last test depends on the clock, so an expired timed item drops out
                    // of the count while staying in the tree.
                    var now = Swift.Infra.Clock.Static.ServerTime.LocalTime( );
                    var iterTree = Tree.GetEnumerator( );
                    while ( iterTree.MoveNext( ) )
                    {
                        var iter = iterTree.Current;
                        Item item = iter.Value;
                        NFeature.NItem.Period period = item.Period;

                        if ( true == period.IsInfinite )
                        {
                            ++count;
                        }
                        else if ( 0 != period.TermDate )
                        {
                            ++count;
                        }
                        else if ( now
                            <= period.EndTime )
                        {
                            ++count;
                        }
                        else
                        { // 만료된 기간제 아이템 세트효과에서 제외
                        }
                    }

                    return count;
                }

                public void Insert( Item item )
                {
                    this.Tree.Add( item.Base.ItemNo, item );
                }

                public void Remove( Item item )
                {
                    this.Tree.Remove( item.Base.ItemNo );
                }
            }
        }

        /// <summary>
        /// 탈것 타입
        /// </summary>
        public enum VehicleType
        {
            /// <summary>없음</summary>
            None,

            /// <summary>일반탈것</summary>
            General_Vehicle,

            /// <summary>장비탈것</summary>
            ItemSet_Vehicle,

            /// <summary>의자</summary>
            Chair,
        }
    }
}
