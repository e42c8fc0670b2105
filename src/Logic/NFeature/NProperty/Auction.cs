/*
 * Keeps the client's auction state: the current search page, sell summaries per item index, a
 * detail list, and traded items keyed by item number. SearchItem chooses which items to show,
 * either from the category tables (paged and time-filtered) or from a caller's list. For each
 * shown item it registers a placeholder summary, which SellItemSummaryDeserialize later replaces
 * with server figures. The other deserializers rebuild their collections from packets. Serialize
 * dumps everything to XML.
 */
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Logic.NTable.NFlyweight.NItem;
using System;
using System.Text;
using Swift.Infra.Clock;
using Swift.Infra.IO;
using Swift.Infra;


namespace Logic.NFeature.NProperty
{
    public class Auction
    {
        #region Field

        /// <summary>
        /// Item flyweights for the current search page, in table order; rebuilt by both SearchItem
        /// overloads.
        /// </summary>
        private List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight> searchItemList = new List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>();

        /// <summary>
        /// Sell summaries keyed by item flyweight Index. SearchItem fills it with placeholders, and
        /// SellItemSummaryDeserialize replaces them with server data.
        /// </summary>
        private Dictionary<ushort, SellItemSummary> sellItemSummaryTree = new Dictionary<ushort, SellItemSummary>();
        private List<AuctionItem> sellItemDetailList = new List<AuctionItem>();
        /// <summary>
        /// Items keyed by ItemNo, rebuilt from scratch by TradeItemDeserialize.
        /// </summary>
        private Dictionary<long, AuctionItem> tradeSellItemTree = new Dictionary<long, AuctionItem>();
        #endregion

        #region Constructor
        public Auction()
        {
        }
        #endregion


        #region Property

        //아이템 거래 공간 정보 맴버(최종 크기는 업데이트)
        public int TradeItemExtensionSpaceSize { set; get; }
        /// <summary>
        /// Extension space from the server plus the configured default; for example, an extension
        /// of 4 with a default of 20 gives 24.
        /// </summary>
        public int TotalTradeItemSpaceSize { get { return ( this.TradeItemExtensionSpaceSize + Logic.NConfig.Static.NLogic.Auction.TradeItemDefaultSpaceSize ); } }

        public int SearchCategoryCount { set; get; }
        public List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight> SearchItemList { get { return this.searchItemList; } }
        public Dictionary<ushort, SellItemSummary> SellItemSummaryTree { get { return this.sellItemSummaryTree; } }
        public List<AuctionItem> SellItemDetailList { get { return this.sellItemDetailList; } }
        public Dictionary<long, AuctionItem> TradeSellItemTree { get { return this.tradeSellItemTree; } }

        #endregion

        #region SellItemSummary
        /// <summary>
        /// Merges server summaries into the tree without clearing it. A summary whose item index is
        /// unknown is skipped, and one for an index already present replaces the old entry. A count
        /// of 0 or less reads nothing further.
        /// </summary>
        public void SellItemSummaryDeserialize(AReader reader)
        {
            bool result;
            short _sellItemSummaryListCount;
            result = reader.Read(out _sellItemSummaryListCount);
            for (short i = 0; i < _sellItemSummaryListCount; i++)
            {
                SellItemSummary _sellItemSummary = new SellItemSummary();

                // Deserialize has already consumed the record's bytes even when it returns false,
                // so skipping keeps the stream aligned.
                if (false == _sellItemSummary.Deserialize(reader))
                    continue;

                SellItemSummary _oldSellItemSummary;
                // Removed before Add because Dictionary.Add throws on an existing key; the newer
                // summary, with its fresh ServerSearchTick, wins.
                if (true == this.sellItemSummaryTree.TryGetValue(_sellItemSummary.Flyweight.Index, out _oldSellItemSummary))
                {
                    this.sellItemSummaryTree.Remove(_sellItemSummary.Flyweight.Index);
                }

                this.sellItemSummaryTree.Add(_sellItemSummary.Flyweight.Index, _sellItemSummary);
            }
        }
        /// <summary>
        /// Replaces the detail list with the packet's items in wire order.
        /// </summary>
        public void SellItemDetailDeserialize(AReader reader)
        {
            this.sellItemDetailList.Clear();

            bool result;
            short _count;
            result = reader.Read(out _count);

            for (short i = 0; i < _count; i++)
            {
                AuctionItem _item = new AuctionItem();

                if (false == _item.Deserialize(reader))
                    continue;

                this.sellItemDetailList.Add(_item);
            }
        }
        /// <summary>
        /// Replaces the trade tree; two items with the same ItemNo make Add throw.
        /// </summary>
        public void TradeItemDeserialize(AReader reader)
        {
            this.tradeSellItemTree.Clear();

            bool result;
            short _tradeCount;
            result = reader.Read(out _tradeCount);

            for (short i = 0; i < _tradeCount; i++)
            {
                AuctionItem _item = new AuctionItem();

                if (false == _item.Deserialize(reader))
                    continue;

                this.tradeSellItemTree.Add(_item.ItemNo, _item);
            }
        }
        /// <summary>
        /// Empties the three server-filled collections; searchItemList, SearchCategoryCount and the
        /// space sizes are kept.
        /// </summary>
        public void Clear()
        {
            this.sellItemSummaryTree.Clear();
            this.sellItemDetailList.Clear();
            this.tradeSellItemTree.Clear();
        }

        /// <summary>
        /// Builds one page of results for a category path. If the auction group or the sub-category
        /// is missing, it returns with SearchCategoryCount at 0 and the previous results untouched.
        /// Otherwise SearchCategoryCount becomes the number of currently listed items in the
        /// sub-category. The page's items then get empty summaries that wait for server data.
        /// </summary>
        public void SearchItem(int auctionOrder, int subCategoryFirstOrder, int subCategorySecondOrder, int subCategoryThirdOrder, int pageIndex)
        {
            //1. 선택한 그룹을 가져옵니다.
            SearchCategoryCount = 0;

            Logic.NTable.NFlyweight.NItem.Auction.BinaryFlyweight _auctionFlyweight = Logic.NTable.NFlyweight.NItem.Auction.Static.Instance.BinaryContainer.SearchIndex(auctionOrder);
            if (null == _auctionFlyweight)
            {
                return;
            }

            // Packs the three orders into one key, one byte each; for example 1, 2, 3 gives
            // 0x010203 (66051).
            int _subCategoryKey = (subCategoryFirstOrder << 16) | (subCategorySecondOrder << 8) | subCategoryThirdOrder;
            Logic.NTable.NFlyweight.NItem.Auction.BinaryFlyweight.TSubCategory _subCategoryFlyweight = null;
            bool _subCategoryResult = _auctionFlyweight.SubCategoryTree.TryGetValue(_subCategoryKey, out _subCategoryFlyweight);
            if (false == _subCategoryResult)
            {
                return;
            }

            this.searchItemList.Clear();

            #region 페이지 처리

            // Cleared here, so every successful search drops the earlier summaries.
            SellItemSummaryTree.Clear();

            // Page numbers are 1-based; 0 or a negative value means page 1.
            if (pageIndex <= 0)
            {
                pageIndex = 1;
            }
            int _searchCount = 0;
            // Inclusive 1-based positions of this page; with a PageItemLimit of 10, page 2 spans
            // positions 11 to 20.
            int _pageMin = ((pageIndex - 1) * Logic.NConfig.Static.NLogic.Auction.PageItemLimit) + 1;
            int _pageMax = pageIndex * Logic.NConfig.Static.NLogic.Auction.PageItemLimit;

            DateTime _now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            foreach (Logic.NTable.NFlyweight.NItem.Auction.BinaryFlyweight.TSubCategory.TItem _itemInfo in _subCategoryFlyweight.Item)
            {
                // An item whose start time is DateTime.MinValue is always listed; otherwise it is
                // listed only while start <= now <= end.
                if (_itemInfo.GetStartTime() != DateTime.MinValue)
                {
                    if ((_itemInfo.GetStartTime() > _now) || (_now > _itemInfo.GetEndTime()))
                    {
                        continue;
                    }
                }
                _searchCount++;
            }

            SearchCategoryCount = _searchCount;

            // The second pass applies the same filter as the first, so positions line up with
            // SearchCategoryCount.
            _searchCount = 0;
            foreach (Logic.NTable.NFlyweight.NItem.Auction.BinaryFlyweight.TSubCategory.TItem _itemInfo in _subCategoryFlyweight.Item)
            {
                Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight _itemFlyweight = _itemInfo.Code;
                // Stops once the page's last position has been counted.
                if (_pageMax <= _searchCount)
                {
                    break;
                }
                if (_itemInfo.GetStartTime() != DateTime.MinValue)
                {
                    if ((_itemInfo.GetStartTime() > _now) || (_now > _itemInfo.GetEndTime()))
                    {
                        continue;
                    }
                }

                _searchCount++;
                // Only positions from _pageMin on belong to this page; earlier ones are counted
                // and passed over.
                if (_pageMin <= _searchCount)
                {
                    SellItemSummary _chkSellItem;
                    // The tree was cleared above, so a hit here can only be an item that already
                    // appeared earlier on this page. That item is skipped while its
                    // ServerSearchTick plus RequestWaitTimeLength is still later than the current
                    // server tick; otherwise it is replaced. A placeholder's ServerSearchTick is
                    // 0, since only SellItemSummary.Deserialize sets it.
                    if (true == SellItemSummaryTree.TryGetValue(_itemFlyweight.Index, out _chkSellItem))
                    {
                        if ((UInt64)((Int64)_chkSellItem.ServerSearchTick + Logic.NConfig.Static.NLogic.Auction.RequestWaitTimeLength) > Static.Entity.ServerTick)
                        {
                            continue;
                        }

                        SellItemSummaryTree.Remove(_itemFlyweight.Index);
                    }

                    // Placeholder with only Flyweight set; count and prices stay 0 until the
                    // server's summary replaces it.
                    SellItemSummary _sellItemSummary = new SellItemSummary();
                    _sellItemSummary.Flyweight = _itemFlyweight;
                    SellItemSummaryTree.Add(_sellItemSummary.Flyweight.Index, _sellItemSummary);

                    this.searchItemList.Add(_itemFlyweight);
                }
            }
            #endregion
        }
        /// <summary>
        /// Uses a caller-supplied list as the results. It applies the same placeholder summaries
        /// and duplicate check as the paged overload, but no paging, no time filter and no
        /// SearchCategoryCount update.
        /// </summary>
        public void SearchItem(List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight> itemList)
        {
            SellItemSummaryTree.Clear();

            this.searchItemList.Clear();
            foreach (Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight _itemFlyweight in itemList)
            {
                SellItemSummary _chkSellItem;
                if (true == SellItemSummaryTree.TryGetValue(_itemFlyweight.Index, out _chkSellItem))
                {
                    if ((UInt64)((Int64)_chkSellItem.ServerSearchTick + Logic.NConfig.Static.NLogic.Auction.RequestWaitTimeLength) > Static.Entity.ServerTick)
                    {
                        continue;
                    }

                    SellItemSummaryTree.Remove(_itemFlyweight.Index);
                }

                SellItemSummary _sellItemSummary = new SellItemSummary();
                _sellItemSummary.Flyweight = _itemFlyweight;
                SellItemSummaryTree.Add(_sellItemSummary.Flyweight.Index, _sellItemSummary);
                this.searchItemList.Add(_itemFlyweight);
            }
        }
        #endregion

        #region Serialize/Deserialize
        /// <summary>
        /// This packet carries only the extension space size; the collections are filled by their
        /// own deserializers.
        /// </summary>
        public void Deserialize(AReader reader)
        {
            bool result = true;

            int _tradeItemExtensionSpaceSize;
            result = reader.Read(out _tradeItemExtensionSpaceSize);
            Trace.Assert(result == true);

            this.TradeItemExtensionSpaceSize = _tradeItemExtensionSpaceSize;
        }

        /// <summary>
        /// Writes one formatter block per entry of each collection, each repeating that
        /// collection's Count next to the entry's fields. Empty collections produce no blocks.
        /// </summary>
        public void Serialize(System.Xml.XmlWriter xmlWriter)
        {
            using (new XmlFormatter(xmlWriter, this))
            {
                foreach (KeyValuePair<UInt16, SellItemSummary> pair in sellItemSummaryTree)
                {
                    using (XmlFormatter xmlWriterCollection = new XmlFormatter(xmlWriter, this))
                    {
                        xmlWriterCollection.Write("SellItemSummaryTree.Count", sellItemSummaryTree.Count);

                        SellItemSummary value = pair.Value;
                        pair.Value.Serialize(xmlWriter);
                    }
                }
                foreach (var value in sellItemDetailList)
                {
                    using (XmlFormatter xmlWriterCollection = new XmlFormatter(xmlWriter, this))
                    {
                        xmlWriterCollection.Write("SellItemDetailList.Count", sellItemDetailList.Count);

                        value.Serialize(xmlWriter);
                    }
                }
                foreach (KeyValuePair<Int64, AuctionItem> pair in tradeSellItemTree)
                {
                    using (XmlFormatter xmlWriterCollection = new XmlFormatter(xmlWriter, this))
                    {
                        xmlWriterCollection.Write("TradeSellItemTree.Count", tradeSellItemTree.Count);

                        AuctionItem value = pair.Value;
                        pair.Value.Serialize(xmlWriter);
                    }
                }

                foreach (Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight auction in SearchItemList)
                {
                    
                    using (XmlFormatter xmlFormatter = new XmlFormatter(xmlWriter, this))
                    {
                        xmlFormatter.Write("SearchItemList.Count", SearchItemList.Count);
                        xmlFormatter.Write("Table.ItemIndex", auction.Index);
                        xmlFormatter.Write("Table.Code", auction.Code);
                    }
                }
            }
        }

        #endregion



        #region Sub Class
        public class SellItemSummary
        {
            public SellItemSummary()
            {
            }
            public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight Flyweight { get; set; }
            public short SellCount { get; private set; }
            public Int64 SellPriceMin { get; private set; }
            public Int64 SellPriceMax { get; private set; }
            public UInt64 ServerSearchTick { get; private set; }

            #region Serialize
            /// <summary>
            /// Wire order is item index (ushort), sell count (short), then minimum and maximum
            /// price (Int64). All four are read before the item lookup, so a false return still
            /// leaves the reader past the record.
            /// </summary>
            public bool Deserialize(AReader reader)
            {
                bool result = true;
                ushort _itemIndex;
                result = reader.Read(out _itemIndex);
                short _unCheckedSellCount;
                result = reader.Read(out _unCheckedSellCount);
                Int64 _sellPriceMin;
                result = reader.Read(out _sellPriceMin);
                Int64 _sellPriceMax;
                result = reader.Read(out _sellPriceMax);
                // result holds only the last read, so this checks the maximum-price read.
                Trace.Assert(result == true);
                Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight _item = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(_itemIndex);
                if (null == _item)
                {
                    Static.Error.Add("Item", new StringBuilder().AppendFormat("Wrong Item Index : {0}", _itemIndex).ToString());
                    return (false);
                }
                this.Flyweight = _item;
                this.SellCount = _unCheckedSellCount;
                this.SellPriceMin = _sellPriceMin;
                this.SellPriceMax = _sellPriceMax;
                // Stamps receipt time in server ticks; SearchItem compares it with
                // RequestWaitTimeLength before replacing a recent summary.
                this.ServerSearchTick = Static.Entity.ServerTick;
                return true;
            }

            public void Serialize(System.Xml.XmlWriter xmlWriter)
            {
                using (XmlFormatter xmlFormatter = new XmlFormatter(xmlWriter, this))
                {
                    xmlFormatter.Write("ItemIndex", Flyweight.Index);
                    xmlFormatter.Write("SellCount", SellCount);
                    xmlFormatter.Write("SellPriceMin", SellPriceMin);
                    xmlFormatter.Write("SellPriceMax", SellPriceMax);
                    xmlFormatter.Write("ServerSearchTick", ServerSearchTick);
                }
            }
            #endregion
        }
        /// <summary>
        /// One listed or traded item: sale fields read from the packet, followed by the full Item
        /// record.
        /// </summary>
        public class AuctionItem
        {
            public AuctionItem()
            {
            }

            public Int64 AuctionNo { get; set; }
            public Int64 CharNo { get; set; }
            public Item Item { get; set; }
            /// <summary>
            /// Flyweight and ItemNo go through Item, so they throw NullReferenceException if read
            /// before Deserialize sets Item.
            /// </summary>
            public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight Flyweight
            {
                get { return this.Item.Base.Flyweight; }
            }
            public Int64 ItemNo
            {
                get { return (Int64)this.Item.Base.ItemNo; }
            }
            public ESellState SellState { get; set; }
            public Int64 SellPrice { get; set; }
            public DateTime CreateTime { get; set; }
            public int UpgradeDefaultCount { get; private set; }

            /// <summary>
            /// Wire order is five sale fields (auction number, character number, sell state, price,
            /// creation time), then the Item, which reads its own record from the same reader.
            /// Returns true once the Item is built.
            /// </summary>
            public bool Deserialize(AReader reader)
            {
                bool result = true;

                Int64 accountNo;
                result = reader.Read(out accountNo);
                Int64 charNo;
                result = reader.Read(out charNo);
                int sellItemState;
                result = reader.Read(out sellItemState);
                Int64 sellPrice;
                result = reader.Read(out sellPrice);
                DateTime createTime;
                result = reader.Read(out createTime);
                Trace.Assert(result == true);

                var item = new Item(reader);
                this.Item = item;
                // The first Int64 read is stored as AuctionNo.
                this.AuctionNo = accountNo;
                this.CharNo = charNo;
                // The int is cast without a range check, so values outside ESellState can be
                // stored.
                this.SellState = (ESellState)sellItemState;
                this.SellPrice = sellPrice;
                this.CreateTime = createTime;
                return true;
            }

            public void Serialize(System.Xml.XmlWriter xmlWriter)
            {
                using (XmlFormatter xmlFormatter = new XmlFormatter(xmlWriter, this))
                {
                    xmlFormatter.Write("AuctionNo", AuctionNo);
                    xmlFormatter.Write("CharNo", CharNo);
                    xmlFormatter.Write("ItemNo", ItemNo);
                    xmlFormatter.Write("SellPrice", SellPrice);
                    xmlFormatter.Write("ItemIndex", Flyweight.Index);
                    xmlFormatter.Write("CreateTime", CreateTime);
                }
            }
        }
        public enum ESellState
        {
            None = 0,
            SalesRegistration = 1,      //판매 등록 
            SoldOut = 2,      //판매완료
        }


	
        #endregion

    }
}
