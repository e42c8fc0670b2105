namespace Logic.NFeature.NProperty
{
    using System.Collections.Generic;
    using Logic.NTable.NFlyweight;
    using Logic.NTable.NFlyweight.NItem;
    using NTable.NFlyweight.NStorage;
    using NTable.NFlyweight.NItem;
    using Item = Logic.NFeature.Item;
    using static NSystem.Static;

    using System.Xml;

    /// <summary>
    /// 창고 정보
    /// </summary>
    public class Storage
    {

        //----------------------------------------------------------------
        // Field
        //----------------------------------------------------------------
        /// <summary>
        /// 창고 로딩중인가
        /// </summary>
        private bool loading;

        /// <summary>
        /// 소유 금액
        /// </summary>
        private long money;

        /// <summary>
        /// 기본 공간 크기
        /// </summary>
        private ushort baseSize;

        /// <summary>
        /// 보너스 공간 크기
        /// </summary>
        private ushort bonusSize;

        /// <summary>
        /// 플라이급
        /// </summary>
        private NTable.NFlyweight.NStorage.Storage.Flyweight flyweight;

        /// <summary>
        /// 아이템을 인덱스하기 위한 아이템 트리
        /// </summary>
        private Dictionary<ulong, Item> itemTree = new Dictionary<ulong, Item>();


        /// <summary>
        /// 패키지를 인덱스하기 위한 패키지 트리
        /// </summary>
        private Dictionary<ushort, Package> packageTree = new Dictionary<ushort, Package>();

        /// <summary>
        /// 정렬를 인덱스하기 위한 생성한 정렬 트리
        /// </summary>
        private Dictionary<NTable.NFlyweight.NItem.Item.BinaryFlyweight, Sort> sortTree = new Dictionary<NTable.NFlyweight.NItem.Item.BinaryFlyweight, Sort>();

        //--------------------------------------------------------------------
        // Property
        //--------------------------------------------------------------------
        /// <summary>
        /// packageTree
        /// </summary>
        /// <value>The package tree.</value>
        public Dictionary<ushort, Package> PackageTree { get { return this.packageTree; } }

        /// <summary>
        /// Removes all package
        /// </summary>
        public void Clear( )
        {
            this.itemTree.Clear( );

            this.packageTree.Clear( );
            this.sortTree.Clear( );
        }

        /// <summary>
        /// 창고가 로딩중인가
        /// </summary>
        public bool Loading { get { return this.loading; } set { this.loading = value; } }

        /// <summary>
        /// Gets the money.
        /// </summary>
        /// <value>The money.</value>
        public long Money { get { return this.money; } }

        /// <summary>
        /// base슬롯 크기
        /// </summary>
        /// <value>The size.</value>
        public ushort BasesSize { get { return this.baseSize; } }

        /// <summary>Gets the expand slots.</summary>
        /// <value>The expand slots.</value>
        public ushort BonusSize { get { return this.bonusSize; } }

        /// <summary>
        /// 전체 슬롯 크기
        /// </summary>
        /// <value>The total.</value>
        public int TotalSize { get { return this.baseSize + this.bonusSize; } }

        /// <summary>
        /// Gets the item tree.
        /// </summary>
        public Dictionary<ulong, Item> ItemTree { get { return this.itemTree; } }


        /// <summary>
        /// Gets the sort tree.
        /// </summary>
        public Dictionary<NTable.NFlyweight.NItem.Item.BinaryFlyweight, Sort> SortTree { get { return this.sortTree; } }

        /// <summary>Gets the flyweight.</summary>
        public NTable.NFlyweight.NStorage.Storage.Flyweight Flyweight { get { return this.flyweight; } }



        public void SetMoney(
        long money )
        {
            this.money = money;
        }

        /// <summary>
        /// Gets the item.
        /// </summary>
        /// <param name="itemNo">The item no.</param>
        /// <returns>Item.</returns>
        public Item GetItem( ulong itemNo )
        {
            return this.itemTree[itemNo];
        }



        /// <summary>
        /// Inserts the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        public void Insert( Item item )
        {
            // Dictionary.Add throws on a duplicate item number, and because it runs first, a
            // duplicate stops Insert before the package, sort or expiry indexes are touched.
            this.itemTree.Add( item.Base.ItemNo, item );
            Package package;
            // Packages are created on their first item and are not dropped when they empty out.
            // Only Clear removes them.
            bool find =
                this.packageTree.TryGetValue( item.Base.Flyweight.Package.Index.Value, out package );
            if ( find == false )
            {
                package = new Package( item.Base.Flyweight.Package.Index.Value );
                this.packageTree.Add( item.Base.Flyweight.Package.Index.Value, package );
            }

            package.ItemTree.Add( item.Base.ItemNo, item );
            // There is one Sort bucket per item flyweight, created on first use. Like packages,
            // buckets stay after their last item is removed.
            Sort sort = null;
            this.sortTree.TryGetValue( item.Base.Flyweight, out sort );
            if ( sort == null )
            {
                sort = new Sort( );

                this.sortTree.Add( item.Base.Flyweight, sort );
            }

            sort.Insert( item );

            // Expiry tracking only covers the local user's own storage. A storage of another user
            // can hold the same item numbers, and registering those would collide with the user's
            // entries.
            if ( Logic.Static.Entity.User.Storage == this )
            { // 다른 유저 창고에 동일한 아이템일수도 있으니 확인
                NExpirePeriod.Static.ExpirePeriod.Insert( NExpirePeriod.ExpirePeriod.Place.Storage, item );
            }
        }

        /// <summary>
        /// Removes the specified item no.
        /// </summary>
        /// <param name="itemNo">The item no.</param>
        /// <returns>Item.</returns>
        public Item Remove( ulong itemNo )
        {
            // The indexer throws KeyNotFoundException for an unknown number, so callers must pass
            // an item that is in this storage.
            Item ret = this.itemTree[itemNo];
            bool result = this.itemTree.Remove( itemNo );
            Swift.Infra.Trace.Assert( true == result );

            // Relies on Insert or Deserialize having registered the item's package. A missing
            // package throws here.
            result = this.packageTree[ret.Base.Flyweight.Package.Index.Value].ItemTree.Remove( ret.Base.ItemNo );
            Swift.Infra.Trace.Assert( true == result );

            Sort sort = null;
            this.sortTree.TryGetValue( ret.Base.Flyweight, out sort );
            Swift.Infra.Trace.Assert( sort != null );
            // Subtracts the item's stack count from the bucket before taking it out of the list.
            sort.Remove( ret );

            if ( Logic.Static.Entity.User.Storage == this )
            { // 다른 유저 창고에 동일한 아이템일수도 있으니 확인
                NExpirePeriod.Static.ExpirePeriod.Remove( itemNo );
            }

            return ret;
        }

        /// <summary>
        /// Sets the flyweight.
        /// </summary>
        /// <param name="flyweight">The flyweight.</param>
        public void SetFlyweight( NTable.NFlyweight.NStorage.Storage.Flyweight flyweight )
        {
            this.flyweight = flyweight;
        }

        /// <summary>Sets the expand slots.</summary>
        /// <param name="size">The size.</param>
        public void SetBonusSize( ushort size )
        {
            this.bonusSize = size;
        }

        public void Deserialize( Swift.Infra.IO.AReader reader )
        {
            bool result;

            // Loading assumes an empty storage, so call Clear first. These are asserts only and do
            // not clear anything.
            Swift.Infra.Trace.Assert( 0 == this.packageTree.Count );
            Swift.Infra.Trace.Assert( 0 == this.itemTree.Count );

            // The read order must match the packet: base size, storage index, money, item count,
            // then the items. Only the last read result is asserted.
            result = reader.Read( out this.baseSize );

            ushort countOfList;
            ushort storageIndex;
            result = reader.Read( out storageIndex );
            result = reader.Read( out this.money );
            result = reader.Read( out countOfList );
            Swift.Infra.Trace.Assert( true == result );

            this.flyweight = NTable.NFlyweight.NStorage.Storage.Static.Instance.Container.SearchIndex( storageIndex );
            Swift.Infra.Trace.Assert( null != this.flyweight );
            // The bonus size comes from the storage flyweight and replaces any value set through
            // SetBonusSize. The cast to ushort drops anything above 65535.
            this.bonusSize = ( ushort ) this.flyweight.ExpandedSlot.Value;

            // Same indexing steps as Insert. Keep both in step when changing either.
            for ( ushort i = 0; i < countOfList; i++ )
            {
                Item item = new Item( reader );
                // Items loaded from the packet are already owned, so they are not flagged as new.
                item.IsNew = false;

                this.itemTree.Add( item.Base.ItemNo, item );

                Package package;
                bool find =
                    this.packageTree.TryGetValue( item.Base.Flyweight.Package.Index.Value, out package );
                if ( find == false )
                {
                    package = new Package( item.Base.Flyweight.Package.Index.Value );
                    this.packageTree.Add( item.Base.Flyweight.Package.Index.Value, package );
                }

                package.ItemTree.Add( item.Base.ItemNo, item );
                Sort sort = null;
                this.sortTree.TryGetValue( item.Base.Flyweight, out sort );
                if ( sort == null )
                {
                    sort = new Sort( );

                    this.sortTree.Add( item.Base.Flyweight, sort );
                }

                sort.Insert( item );

                if ( Logic.Static.Entity.User.Storage == this )
                { // 다른 유저 창고에 동일한 아이템일수도 있으니 확인
                    NExpirePeriod.Static.ExpirePeriod.Insert( NExpirePeriod.ExpirePeriod.Place.Storage, item );
                }
            }
        }

        /// <summary>
        /// Writes only the base size, not the bonus. Items come out in the item tree's enumeration
        /// order.
        /// </summary>
        public void Serialize( System.Xml.XmlWriter xmlWriter )
        {
            using ( XmlFormatter root = new XmlFormatter( xmlWriter, this ) )
            {
                root.Write( "Size", this.baseSize );
                root.Write( "StorageIndex", this.flyweight.Index.Value );
                root.Write( "Money", this.money );
                root.Write( "Count", this.itemTree.Count );

                using ( new XmlFormatter( xmlWriter, "ItemTree" ) )
                {
                    foreach ( KeyValuePair<ulong, Item> element in this.itemTree )
                    {
                        element.Value.Serialize( xmlWriter );
                    }
                }
            }
        }

        /// <summary>
        /// Sort.
        /// </summary>
        /// <remarks>
        /// 창고에 등록된 모든 아이템들의 검색을 위한 정렬객체이다.
        /// </remarks>
        public class Sort : System.Collections.IEnumerable
        {
            //------------------------------------------------------------------
            // Field
            //------------------------------------------------------------------
            /// <summary>
            /// 스택수
            /// </summary>
            private int stackCount;

            /// <summary>
            /// 아이템 리스트
            /// </summary>
            /// <remarks>동일한 아이템 리스트를 관리하는 리스트로, 시간 순서대로 정렬한다.</remarks>
            private List<Item> itemList = new List<Item>( );

            //------------------------------------------------------------------
            // Proterty
            //------------------------------------------------------------------
            /// <summary>Gets the stack count.</summary>
            public int StackCount { get { return this.stackCount; } set { this.stackCount = value; } }

            /// <summary>Gets the item count.</summary>
            public int ItemCount { get { return this.itemList.Count; } }

            //------------------------------------------------------------------
            // method
            //------------------------------------------------------------------
            System.Collections.IEnumerator
            System.Collections.IEnumerable.GetEnumerator( )
            {
                // Enumerates items in insertion order.
                return this.itemList.GetEnumerator( );
            }

            /// <summary>
            /// Inserts the specified item.
            /// </summary>
            /// <param name="item">The item.</param>
            public void Insert( Item item )
            {
                // Appended, so the list keeps the order items arrived in.
                this.itemList.Add( item );
                // stackCount is the sum of Item.GetStackCount over the list. Insert and Remove
                // keep it in step, while the public setter bypasses that.
                this.stackCount += Item.GetStackCount( item );
            }

            /// <summary>
            /// Removes the specified item.
            /// </summary>
            /// <param name="item">The item.</param>
            public void Remove( Item item )
            {
                // Guards against the running total going below zero when an item is taken out.
                Swift.Infra.Trace.Assert( this.StackCount >= Item.GetStackCount( item ) );
                this.stackCount -= Item.GetStackCount( item );

                // List.Remove takes out the first occurrence, matched by Equals.
                this.itemList.Remove( item );
            }

            public IEnumerator<Item> GetEnumerator( )
            {
                return this.itemList.GetEnumerator( );
            }
        }

        /// <summary>
        /// Package.
        /// </summary>
        /// <remarks>
        /// 창고에 등록된 아이템들의 패키지별 검색을 위한 정렬 객체이다.
        /// </remarks>
        public class Package
        {
            /// <summary>
            /// Flyweight
            /// </summary>
            private NTable.NFlyweight.NItem.Package.Flyweight flyweight;

            /// <summary>
            /// 아이템 정보
            /// </summary>
            /// <remarks>
            /// NProperty.Storage.Sort.ItemList과 같은 정보
            /// </remarks>
            private Dictionary<ulong, Item> itemTree = new Dictionary<ulong, Item>( );

            public Package( ushort index )
            {
                // The flyweight lookup result is stored as is. An unknown index leaves Flyweight
                // null.
                this.flyweight = NTable.NFlyweight.NItem.Package.Static.Instance.Container.SearchIndex( index );
            }

            /// <summary>Gets the flyweight.</summary>
            public NTable.NFlyweight.NItem.Package.Flyweight Flyweight { get { return this.flyweight; } }

            /// <summary>Gets the itemtree.</summary>
            public Dictionary<ulong, Item> ItemTree { get { return this.itemTree; } }

        }
    }
}// namespace Logic
