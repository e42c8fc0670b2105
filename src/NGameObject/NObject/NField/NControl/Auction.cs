/*
 * Holds client-side auction state alongside its UI control. The constructor builds an item lookup
 * by index from every auction category table. Page and search properties track paging, and
 * partsTree keeps one ItemInfo per equip part. SearchStart and SearchComplete move the control's
 * state, while CanUseResponse allows a new request only in certain states and after a server-tick
 * wait since the last completed search. The static Close unloads the loaded instance and clears
 * the field's reference.
 */
using NGameObject.NControl;
using NGameObject.NObject.NField.NControl.NCommon;
using NGameProcess.NField.NFunction.NAuction;
using NGameProcess.NField.NFunction.NResource.NUI;
using Swift.Infra;
using System.Collections.Generic;
namespace NGameObject.NObject.NField.NControl
{
	public class Auction : AObjectControl
	{
		public Category MenuCategory = new Category();
		private TradeInfo trade = new TradeInfo();


		private Dictionary<int, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight> itemTree = new Dictionary<int, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>();

		private Dictionary<string, List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>> searchResultDic = new Dictionary<string, List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>>();


		private int searchKeyPage = 1;

		public Logic.NTable.NFlyweight.NItem.Auction.BinaryFlyweight SelectedAuctionFlyweight = null;

		public string SelectedCategoryCode = null;

		private bool keySearch = false;

		private List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight> tempKeySearchItemList = null;

		public List<SortData> SummaryList = new List<SortData>();

		/// <summary>
		/// Detail search starts true, matching the flag SearchComplete leaves behind; both page
		/// indexes start at 1 and MaxPage starts at 0.
		/// </summary>
		public Auction() : base()
		{
			this.additionalSearch = false;
			this.IsDetailSearch = true;

			this.CurrentPageIndex = 1;
			this.TempPageIndex = 1;
			this.MaxPage = 0;
			// Starting at 0 lets the first CanUseResponse wait check pass once the server tick
			// exceeds the configured wait.
			this.lastSendTick = 0uL;
			this.SearchDetailAuctionNo = 0;
			partsTree = new Dictionary<Logic.NTable.NFlyweight.NItem.Parts.Flyweight, ItemInfo>();

			// Null auction entries and null subcategories are skipped. An item listed in several
			// subcategories is stored once under its Index cast to int, and the first occurrence
			// is kept.
			foreach (var binary in Logic.NTable.NFlyweight.NItem.Auction.Static.Instance.BinaryContainer)
			{
				var auctionBinary = binary;
				if (auctionBinary == null)
				{
					continue;
				}
				foreach (var subPair in auctionBinary.SubCategoryTree)
				{

					Logic.NTable.NFlyweight.NItem.Auction.BinaryFlyweight.TSubCategory subBinary = null;
					subBinary = subPair.Value;
					if (subBinary == null)
					{
						continue;
					}

					foreach (var item in subBinary.Item)
					{
						var itemBinary = item.Code;
						if (!itemTree.ContainsKey((int)itemBinary.Index))
						{
							itemTree.Add((int)itemBinary.Index, itemBinary);
						}
					}

				}

			}
		}

		public NGameObject.NControl.Auction Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.Auction;
			}
		}

		public int CurrentPageIndex { get; set; }

		public int TempPageIndex { get; set; }

		public int MaxPage { get; set; }

		public long SearchDetailAuctionNo { get; set; }

		public ulong lastSendTick { get; set; }

		public string CategoryCode { get; set; }

		public string SubCategoryCode { get; set; }

		public bool IsDetailSearch { get; set; }

		public bool additionalSearch { get; set; }

		public TradeInfo Trade
		{
			get
			{

				return this.trade;
			}
		}

		public Dictionary<int, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight> ItemTree
		{
			get
			{
				return itemTree;
			}
		}

		public Dictionary<string, List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>> SearchResultDic
		{
			get
			{
				return searchResultDic;
			}
		}

		public int SearchKeyPage
		{
			get
			{
				return searchKeyPage;
			}
			set
			{
				searchKeyPage = value;
			}
		}

		public bool IsKeySearch
		{
			get
			{
				return this.keySearch;
			}
		}

		public List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight> TempKeySearchItemList
		{
			get
			{
				return this.tempKeySearchItemList;
			}
		}

		private Dictionary<Logic.NTable.NFlyweight.NItem.Parts.Flyweight, ItemInfo> partsTree;

		/// <summary>
		/// Returns null instead of throwing when the part has no entry.
		/// </summary>
		public ItemInfo GetItem(Logic.NTable.NFlyweight.NItem.Parts.Flyweight parts)
		{
			ItemInfo ret;
			var result = partsTree.TryGetValue(parts, out ret);
			if (result == false)
			{
				return null;
			}
			return ret;
		}

		/// <summary>
		/// One ItemInfo is kept per equip part, so inserting a second item for the same part
		/// replaces the first.
		/// </summary>
		public void Insert(ItemInfo info)
		{
			var parts = info.Item.Base.Flyweight.Equip.Parts;
			if (partsTree.ContainsKey(parts))
			{
				partsTree[parts] = info;
				return;
			}
			partsTree.Add(parts, info);
		}

		public void Remove(Logic.NFeature.Item item)
		{
			var parts = item.Base.Flyweight.Equip.Parts;
			ItemInfo info;
			var result = partsTree.TryGetValue(parts, out info);
			if (result == false)
			{
				return;
			}

			// Removes the entry only when it holds this exact item, so removing an item that was
			// already replaced leaves the newer entry in place.
			if (info.Item != item)
			{
				return;
			}
			partsTree.Remove(parts);
		}

		public void Clear()
		{
			partsTree.Clear();
		}

		public void CloseSearchResult()
		{
			this.SearchResultDic.Clear();
		}

		/// <summary>
		/// Resets paging; MaxPage becomes 1 here, unlike the 0 set by the constructor.
		/// </summary>
		public void BuyTabClear()
		{
			this.CurrentPageIndex = 1;
			this.TempPageIndex = 1;
			this.MaxPage = 1;

		}
		public void SellTabClear()
		{
			// Shows the buy tab, hides the sell tab and empties the sell inventory slot list.
			this.Control.buyTab.SetActive(true);
			this.Control.SellTab.SetActive(false);
			this.Control.SellInvenSlotList.RemoveAll();
		}
		/// <summary>
		/// Marks a request as in flight. The control state defaults to Searching, and both the
		/// detail and key search flags stay false until SearchComplete.
		/// </summary>
		public void SearchStart(NGameObject.NControl.Auction.EState state = NGameObject.NControl.Auction.EState.Searching)
		{
			this.Control.state = state;
			this.IsDetailSearch = false;
			this.keySearch = false;
		}

		public void SearchComplete(NGameObject.NControl.Auction.EState state)
		{
			bool isComplete = false;
			// The conditional operator binds more loosely than ||, so each line reads (isComplete
			// || state == X) ? true : false, which still ORs the checks. Only Complate and
			// EmptySearchItem pass the assert.
			isComplete = isComplete || state == NGameObject.NControl.Auction.EState.Complate ? true : false;
			isComplete = isComplete || state == NGameObject.NControl.Auction.EState.EmptySearchItem ? true : false;
			Trace.Assert(isComplete);
			// Stamps the server tick so that CanUseResponse measures its wait from the last
			// completed search.
			lastSendTick = Logic.Static.Entity.ServerTick;
			this.Control.state = state;
			this.IsDetailSearch = true;
		}

		public bool CanUseResponse(bool enable = true)
		{
			var field = Static.Instance.Field;
			bool useResponse = false;
			// These lines are true for None, Complate or EmptySearchItem. Searching also counts,
			// but only while the control's Schedule has a task.
			useResponse = useResponse || field.Auction.Control.state == NGameObject.NControl.Auction.EState.None ? true : false;
			useResponse = useResponse || field.Auction.Control.state == NGameObject.NControl.Auction.EState.Complate ? true : false;
			useResponse = useResponse || field.Auction.Control.state == NGameObject.NControl.Auction.EState.EmptySearchItem ? true : false;
			if (field.Auction.Control.state == NGameObject.NControl.Auction.EState.Searching && this.Control.Schedule.IsTask)
			{
				useResponse = true;
			}

			// Both conditions must hold, and the comparison is strict. For example, with
			// RequestWaitTimeLength 1000, lastSendTick 5000 and a current tick of 5500, the wait
			// is 500, so the method returns false.
			var currentTick = Logic.Static.Entity.ServerTick;
			var resultWaitTime = currentTick - lastSendTick;
			if (resultWaitTime > (ulong)Logic.NConfig.Static.NLogic.Auction.RequestWaitTimeLength && useResponse == true)
			{
				return true;
			}
			else
			{
				// On refusal, enable (true by default) shows the auction notice; passing false
				// checks silently.
				if (enable)
				{
					NGameProcess.NField.NFunction.Auction.LoadAuctionNotice();
				}
			}
			return false;
		}

		/// <summary>
		/// Does nothing when no auction is loaded; otherwise unloads it and nulls the field
		/// reference.
		/// </summary>
		public static void Close()
		{
			var field = Static.Instance.Field;
			if (field.Auction == null)
			{
				return;
			}
			Loader<Auction>.Unload(field.Auction);
			field.Auction = null;
		}
		/// <summary>
		/// IsLoad turns true once TradeItemSearchComplete is called and nothing shown here sets it
		/// back.
		/// </summary>
		public class TradeInfo
		{
			private bool loadSuccess;

			public TradeInfo()
			{
				this.loadSuccess = false;
			}

			public bool IsLoad
			{
				get
				{
					return loadSuccess;
				}
			}


			public void TradeItemSearchComplete()
			{
				this.loadSuccess = true;
			}
		}

		/// <summary>
		/// Four menu order indexes, all 0 after construction or Clear and set together by
		/// SetSearchMenu.
		/// </summary>
		public class Category
		{
			public int AuctionOrder;
			public int FirstSubOrder;
			public int SecondSubOrder;
			public int ThirdSubOrder;
			public Category()
			{
				Clear();
			}

			public void Clear()
			{
				AuctionOrder = 0;
				FirstSubOrder = 0;
				SecondSubOrder = 0;
				ThirdSubOrder = 0;
			}

			public void SetSearchMenu(int auctionOrder, int firstSubOrder, int secondSubOrder, int thirdSubOrder)
			{
				AuctionOrder = auctionOrder;
				FirstSubOrder = firstSubOrder;
				SecondSubOrder = secondSubOrder;
				ThirdSubOrder = thirdSubOrder;
			}
		}
	}

}
