/*
 * Runs the client side of the auction house. Public methods either send a request to the server or
 * react to its answer by filling the window and popups. Each window and popup lives in a Field
 * slot, loaded through Loader with a completion callback. A non-null slot blocks a second open,
 * and each callback asserts that the slot still holds what it completes. Buy searches go page by
 * page through the window's Schedule: Search queues one task per page and runs the first, and
 * ShowSearchSummary runs the next as each answer arrives.
 */
using System.Collections.Generic;

namespace NGameProcess.NField.NFunction
{
	using Loader = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.AuctionNoticePopup>;

	/// <summary>
	/// The auction house: it opens by asking the server (the answer shows it), and its popups.
	/// </summary>
	public static class Auction
	{
		/// <summary>
		/// Asks to open the auction with the version of the auction table the client holds.
		/// </summary>
		public static void OpenAuctionSend()
		{
			// Only the version is sent; nothing is shown until the answer arrives and Open runs.
			Logic.NPerform.NGame.NAuction.QA_AuctionOpen.Send(Logic.NTable.NDynamic.Static.Instance.AuctionContainer.Version);
		}

		/// <summary>
		/// The server opened the auction: its window loads (the menu closes), or the open one shows
		/// the player's money again.
		/// </summary>
		public static void Open()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// A non-null slot means the window is loaded or still loading. Control can be null
			// during loading, in which case there is no money to refresh.
			if (null != field.Auction)
			{
				if (null != field.Auction.Control)
					ShowMoney(field.Auction.Control);
				return;
			}

			NUI.Menu.Disable(true);
			// The slot takes the returned object before LoadComplete runs, and LoadComplete
			// asserts that the two match.
			field.Auction = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Auction>.Load(LoadComplete);
		}

		private static void LoadComplete(NGameObject.NObject.NField.NControl.Auction objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// This fails if the slot was cleared or replaced while the load was pending.
			Swift.Infra.Trace.Assert(objectControl == field.Auction);

			NGameObject.NControl.Auction control = objectControl.Control;
			control.Enable(true);
			// Resetting the state to None means the window starts with no search state.
			control.state = NGameObject.NControl.Auction.EState.None;
			control.CloseButton.Handler = new NHandler.NControl.NAuction.Close();
			control.BuyRegistSlotButton.Handler = new NHandler.NControl.NAuction.BuyRegistSlot();
			ShowMoney(control);
			// ShowSellBag and ShowMenu read Field.Auction.Control, which holds the window only
			// once loading is done. ShowMenu does not check for null, so it belongs after the
			// load.
			ShowSellBag();
			ShowMenu();
			// The player's own listings come with the first answer of the trade search.
			Logic.NPerform.NGame.NAuction.QA_SearchTradeItem.Send();
		}

		private static void ShowMoney(NGameObject.NControl.Auction control)
		{
			// Bag money and account cash are both cast to ulong for FormatMoneyType.
			control.Money.SetText(Common.FormatMoneyType((ulong)Logic.Static.Entity.User.Bag.Money), false);
			control.Crystal.SetText(Common.FormatMoneyType((ulong)Logic.Static.Entity.Account.Cash), false);
		}

		/// <summary>
		/// The sell tab's cells: one a bag item, its icon and count; a cell opens the item's popup
		/// with the auction's sell button.
		/// </summary>
		public static void ShowSellBag()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// A call is ignored while the window is closed or still loading.
			if (null == field.Auction || null == field.Auction.Control)
				return;

			UIBase.NComponent.CUIList list = field.Auction.Control.SellInvenSlotList;
			// The bag values are copied into a list so that a cell's Index picks its item. For
			// example, cell 2 shows the third item in the tree's enumeration order.
			List<Logic.NFeature.Item> itemList = new List<Logic.NFeature.Item>(Logic.Static.Entity.User.Bag.ItemTree.Values);
			// CreateList sizes the list to the item count, but only the cells in ShownList are
			// filled here.
			list.CreateList(itemList.Count);
			foreach (UIBase.NObject.NList.UIListItem cell in list.DraggablePanel.ShownList)
			{
				NGameObject.NControl.NTransactionSet.AuctionSlot slot = cell.GetComponent<NGameObject.NControl.NTransactionSet.AuctionSlot>();
				Logic.NFeature.Item item = itemList[cell.Index];
				ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight flyweight = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
				// Cleared first because the cell may still show an earlier item.
				slot.Clear();
				slot.ItemIcon.SetSprite(flyweight.IconName);
				slot.ItemCount.SetText(Logic.NFeature.Item.GetStackCount(item).ToString());
				// A cell is active only when the item's table entry allows trade.
				slot.SetActive(item.Base.Flyweight.Trade);
				slot.SlotButton.Handler = new NHandler.NControl.NAuction.NSell.SelectSellItem(item);
			}
		}

		/// <summary>
		/// The player's listings, each with the question that withdraws it.
		/// </summary>
		public static void ShowRegistSellList()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.Auction || null == field.Auction.Control)
				return;

			UIBase.NComponent.CUIList list = field.Auction.Control.RegistSellList;
			// Copied into a list for the same index lookup as in ShowSellBag.
			List<Logic.NFeature.NProperty.Auction.AuctionItem> auctionItemList = new List<Logic.NFeature.NProperty.Auction.AuctionItem>(Logic.Static.Entity.User.Auction.TradeSellItemTree.Values);
			list.CreateList(auctionItemList.Count);
			foreach (UIBase.NObject.NList.UIListItem cell in list.DraggablePanel.ShownList)
			{
				NGameObject.NControl.NAuction.RegistSellItem row = cell.GetComponent<NGameObject.NControl.NAuction.RegistSellItem>();
				Logic.NFeature.NProperty.Auction.AuctionItem auctionItem = auctionItemList[cell.Index];
				ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight flyweight = auctionItem.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
				row.AuctionItem = auctionItem;
				row.ItemIcon.SetSprite(flyweight.IconName);
				row.ItemName.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(flyweight.Language));
				row.StackCount.SetText(Logic.NFeature.Item.GetStackCount(auctionItem.Item).ToString());
				row.Price.SetText(Common.FormatMoneyType((ulong)auctionItem.SellPrice));
				// A sold listing and a listing still on sale put the row in different states.
				if (Logic.NFeature.NProperty.Auction.ESellState.SoldOut == auctionItem.SellState)
					row.OnItemSellDetermine();
				else
					row.OnSellRegistItem();
			}
		}

		/// <summary>
		/// The server's standard price for a bag item: the sell popup opens on it, the price to be
		/// typed on its number pad.
		/// </summary>
		public static void OpenSellInfoPopup(long itemNo, long standardPrice, long registCount)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Logic.NFeature.Item item = Logic.Static.Entity.User.Bag.GetItem((ulong)itemNo);
			// Nothing happens if the item has left the bag or the sell popup is already open.
			if (null == item || null != field.AuctionSellInfoPopup)
				return;

			// Any other item popups close first.
			NItemPopup.ItemPopup.CloseAll();
			field.AuctionSellInfoPopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.AuctionSellInfoPopup>.Load(LoadCompleteSellInfo);
			// These are set after Load returns. LoadCompleteSellInfo reads FocusItem and
			// standardPrice, so it relies on running after these assignments.
			field.AuctionSellInfoPopup.FocusItem = item;
			field.AuctionSellInfoPopup.standardPrice = standardPrice;
		}

		private static void LoadCompleteSellInfo(NGameObject.NObject.NField.NControl.AuctionSellInfoPopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.AuctionSellInfoPopup);

			NGameObject.NControl.AuctionSellInfoPopup control = objectControl.Control;
			control.Enable(true);
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight flyweight = objectControl.FocusItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			control.ItemName.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(flyweight.Language));
			control.StandardPrice.SetText(Common.FormatMoneyType((ulong)objectControl.standardPrice));
			// The typed price starts at zero, both in the stored value and in the text.
			objectControl.sellPrice = 0;
			control.SellPrice.SetText("0");

			NGameObject.NControl.NAuctionSellInfoPopup.NumberKeyPad keyPad = control.NumberKeyPad;
			UIBase.NComponent.CUIButton[] numberList = { keyPad.Number0, keyPad.Number1, keyPad.Number2, keyPad.Number3, keyPad.Number4, keyPad.Number5, keyPad.Number6, keyPad.Number7, keyPad.Number8, keyPad.Number9 };
			// Button i gets Number(i), so the pad's 7 sends 7; Del sends -1 to the same handler.
			for (int number = 0; number < numberList.Length; number++)
				numberList[number].Handler = new NHandler.NControl.NAuctionSellInfoPopup.Number(number);
			keyPad.Del.Handler = new NHandler.NControl.NAuctionSellInfoPopup.Number(-1);
			keyPad.ConfirmButton.Handler = new NHandler.NControl.NAuctionSellInfoPopup.Confirm();
			keyPad.CancelButton.Handler = new NHandler.NControl.NAuctionSellInfoPopup.Cancel();
			// Cancel goes onto StackBackButton, the same as the close buttons of the other popups.
			NGameObject.NControl.StackBackButton.Push(keyPad.CancelButton);
		}

		/// <summary>
		/// The buy tab's search menu: a row for each sub category of each auction category.
		/// </summary>
		public static void ShowMenu()
		{
			NGameObject.NControl.Auction control = NGameObject.NObject.Static.Instance.Field.Auction.Control;
			// Existing rows are removed first so that rebuilding does not duplicate the menu.
			control.MenuList.RemoveAll();
			foreach (Logic.NTable.NFlyweight.NItem.Auction.BinaryFlyweight auctionFlyweight in Logic.NTable.NFlyweight.NItem.Auction.Static.Instance.BinaryContainer)
			{
				// Rows are added per sub category, not per category: a category with three sub
				// categories adds three rows that share CategoryCode and CategoryOrder.
				foreach (KeyValuePair<int, Logic.NTable.NFlyweight.NItem.Auction.BinaryFlyweight.TSubCategory> pair in auctionFlyweight.SubCategoryTree)
				{
					NGameObject.NControl.NAuction.AuctionMenuSlot slot = control.MenuList.Add(new UIBase.NComponent.NList.ListItem()) as NGameObject.NControl.NAuction.AuctionMenuSlot;
					slot.CategoryCode = auctionFlyweight.Code;
					slot.CategoryOrder = auctionFlyweight.Order;
					// The row's name comes from the code of the sub category's First part.
					slot.SetCategoryName(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(pair.Value.First.Code));
					slot.SetActive(false);
					// The handler carries the category order and the First, Second and Third
					// orders, which are the four values Search takes.
					slot.GetComponent<UIBase.NComponent.CUIButton>().Handler = new NHandler.NControl.NAuction.SelectCategory(auctionFlyweight.Order, pair.Value.First.Order, pair.Value.Second.Order, pair.Value.Third.Order);
				}
			}
		}

		/// <summary>
		/// Searches the items of a sub category, a page a request: the first asks at once, the
		/// others wait their turn in the schedule, each answer sending the next.
		/// </summary>
		public static void Search(int auctionOrder, int firstOrder, int secondOrder, int thirdOrder)
		{
			NGameObject.NObject.NField.NControl.Auction auction = NGameObject.NObject.Static.Instance.Field.Auction;
			auction.MenuCategory.SetSearchMenu(auctionOrder, firstOrder, secondOrder, thirdOrder);
			// Earlier results are cleared here because summary pages are appended to the list
			// without clearing it.
			auction.BuyTabClear();
			auction.Control.SearchList.RemoveAll();

			Logic.NFeature.NProperty.Auction property = Logic.Static.Entity.User.Auction;
			// Page 1 is loaded first only to find out whether the category has any items; if it
			// has none, the search ends without a request.
			property.SearchItem(auctionOrder, firstOrder, secondOrder, thirdOrder, 1);
			if (0 == property.SearchItemList.Count)
			{
				auction.SearchComplete(NGameObject.NControl.Auction.EState.EmptySearchItem);
				return;
			}

			auction.SearchStart();
			// Ceiling division by the page size: 25 items with a limit of 10 give (25 + 9) / 10 =
			// 3 pages, and 20 items give exactly 2.
			auction.MaxPage = (property.SearchCategoryCount + Logic.NConfig.Static.NLogic.Auction.PageItemLimit - 1) / Logic.NConfig.Static.NLogic.Auction.PageItemLimit;
			for (int page = 1; page <= auction.MaxPage; page++)
			{
				// A copy made in each iteration. Without it, every lambda would share page and see
				// its final value, MaxPage + 1.
				int pageIndex = page;
				auction.Control.Schedule.Add(() =>
				{
					// Each task sets the current page and reloads that page's item list before
					// asking the server for its summaries.
					auction.CurrentPageIndex = pageIndex;
					property.SearchItem(auctionOrder, firstOrder, secondOrder, thirdOrder, pageIndex);
					Logic.NPerform.NGame.NAuction.QA_SearchSellItemSummary.Send(false, null, pageIndex);
				});
			}
			// Only the first page's request is sent here; ShowSearchSummary sends each of the
			// following ones.
			auction.Control.Schedule.RunNext();
		}

		/// <summary>
		/// A page of the search answered: a row for each item of the page, its count and lowest and
		/// highest price (an item none lists shows empty, and a search that finds none ends empty);
		/// the next page is asked.
		/// </summary>
		public static void ShowSearchSummary()
		{
			NGameObject.NObject.NField.NControl.Auction auction = NGameObject.NObject.Static.Instance.Field.Auction;
			// An answer that arrives after the window has closed is dropped.
			if (null == auction || null == auction.Control)
				return;

			bool found = false;
			foreach (Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight in Logic.Static.Entity.User.Auction.SearchItemList)
			{
				// Every item of the page is expected to have a summary entry under its table
				// index.
				Logic.NFeature.NProperty.Auction.SellItemSummary summary = Logic.Static.Entity.User.Auction.SellItemSummaryTree[itemFlyweight.Index];
				// Rows are appended, so all the pages build up a single list.
				NGameObject.NControl.NAuction.ItemList row = auction.Control.SearchList.Add(new UIBase.NComponent.NList.ListItem()) as NGameObject.NControl.NAuction.ItemList;
				row.type = NGameObject.NControl.NAuction.ItemList.EType.summary;
				row.Flyweight = itemFlyweight;
				row.summaryItem = summary;
				row.count = summary.SellCount;
				row.minPrice = summary.SellPriceMin;
				row.maxPrice = summary.SellPriceMax;
				ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight flyweight = itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
				row.Initialize();
				row.ItemName.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(flyweight.Language));
				row.ItemIcon.SetSprite(flyweight.IconName);
				row.Count.SetText(summary.SellCount.ToString());
				row.SetLowAndHigh((ulong)summary.SellPriceMin, (ulong)summary.SellPriceMax);
				row.SetActive(false, summary.SellCount);
				row.GetComponent<UIBase.NComponent.CUIButton>().Handler = new NHandler.NControl.NAuction.SelectSummary(itemFlyweight.Index);
				// found covers only the page handled by this call, so the final state is decided
				// by the last page answered.
				found = found || 0 < summary.SellCount;
			}

			// While pages remain, the next request goes out, and SearchComplete waits for the last
			// page.
			if (auction.Control.Schedule.IsTask)
			{
				auction.Control.Schedule.RunNext();
				return;
			}
			auction.SearchComplete(found ? NGameObject.NControl.Auction.EState.Complate : NGameObject.NControl.Auction.EState.EmptySearchItem);
		}

		/// <summary>
		/// The listings of one item: a row each, its count and price; a row opens the listing's
		/// item popup with the buy button.
		/// </summary>
		public static void ShowSearchDetail()
		{
			NGameObject.NObject.NField.NControl.Auction auction = NGameObject.NObject.Static.Instance.Field.Auction;
			if (null == auction || null == auction.Control)
				return;

			// The detail rows replace the summary rows.
			auction.Control.SearchList.RemoveAll();
			foreach (Logic.NFeature.NProperty.Auction.AuctionItem auctionItem in Logic.Static.Entity.User.Auction.SellItemDetailList)
			{
				NGameObject.NControl.NAuction.ItemList row = auction.Control.SearchList.Add(new UIBase.NComponent.NList.ListItem()) as NGameObject.NControl.NAuction.ItemList;
				row.type = NGameObject.NControl.NAuction.ItemList.EType.detail;
				row.Flyweight = auctionItem.Flyweight;
				row.auctionItem = auctionItem;
				// The count and price come from a single listing rather than from a range.
				row.count = Logic.NFeature.Item.GetStackCount(auctionItem.Item);
				ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight flyweight = auctionItem.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
				row.Initialize();
				row.ItemName.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(flyweight.Language));
				row.ItemIcon.SetSprite(flyweight.IconName);
				row.Count.SetText(row.count.ToString());
				row.MinPrice.SetText(Common.FormatMoneyType((ulong)auctionItem.SellPrice));
				row.SetActive(false, row.count);
				row.GetComponent<UIBase.NComponent.CUIButton>().Handler = new NHandler.NControl.NAuction.SelectDetail(auctionItem);
			}
			// The state is Complate when at least one listing came back, and EmptySearchItem
			// otherwise.
			auction.SearchComplete(0 < Logic.Static.Entity.User.Auction.SellItemDetailList.Count ? NGameObject.NControl.Auction.EState.Complate : NGameObject.NControl.Auction.EState.EmptySearchItem);
		}

		/// <summary>
		/// The bought item: the purchase-complete popup shows it.
		/// </summary>
		public static void OpenBuyItemComplatePopup(Logic.NFeature.Item item)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// If the popup is already open, the new item is not shown.
			if (null != field.AuctionBuyItemComplatePopup)
				return;

			field.AuctionBuyItemComplatePopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.AuctionBuyItemComplatePopup>.Load(LoadCompleteBuyItemComplate);
			// LoadCompleteBuyItemComplate reads this once the load finishes.
			field.AuctionBuyItemComplatePopup.FocusItem = item;
		}

		private static void LoadCompleteBuyItemComplate(NGameObject.NObject.NField.NControl.AuctionBuyItemComplatePopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.AuctionBuyItemComplatePopup);

			NGameObject.NControl.AuctionBuyItemComplatePopup control = objectControl.Control;
			control.Enable(true);
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight flyweight = objectControl.FocusItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			control.ItemIcon.SetSprite(flyweight.IconName);
			control.ItemName.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(flyweight.Language));
			control.ItemStackCount.SetText(Logic.NFeature.Item.GetStackCount(objectControl.FocusItem).ToString());
			control.SubmitButton.Handler = new NHandler.NControl.NAuctionBuyItemComplatePopup.Submit();
		}

		/// <summary>
		/// A listing slot was bought: the purchase-complete popup says so.
		/// </summary>
		public static void OpenBuyRegistSlotComplatePopup()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null != field.AuctionBuyRegistSlotComplatePopup)
				return;

			field.AuctionBuyRegistSlotComplatePopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.AuctionBuyRegistSlotComplatePopup>.Load(LoadCompleteBuyRegistSlotComplate);
		}

		private static void LoadCompleteBuyRegistSlotComplate(NGameObject.NObject.NField.NControl.AuctionBuyRegistSlotComplatePopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.AuctionBuyRegistSlotComplatePopup);

			objectControl.Control.Enable(true);
			objectControl.Control.SubmitButton.Handler = new NHandler.NControl.NAuctionBuyRegistSlotComplatePopup.Submit();
		}

		/// <summary>
		/// A search asked again too soon: the notice tells the player to wait.
		/// </summary>
		public static void LoadAuctionNotice()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// Only one notice shows at a time; while it is up, another call does nothing.
			if (null != field.AuctionNoticePopup)
				return;

			field.AuctionNoticePopup = Loader.Load(LoadCompleteNotice);
		}

		private static void LoadCompleteNotice(NGameObject.NObject.NField.NControl.AuctionNoticePopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.AuctionNoticePopup);

			objectControl.Control.OnNotice();
			objectControl.Control.ConfirmButton.Handler = new NHandler.NControl.NAuctionNoticePopup.Confirm();
			objectControl.Control.Enable(true);
		}

		/// <summary>
		/// Shows the buy or the sell tab of the open auction.
		/// </summary>
		public static void SelectItemTab(NGameObject.NControl.Auction.EItemTab itemTab)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.Auction || null == field.Auction.Control)
				return;

			// Any tab other than Buy shows the sell tab.
			bool buy = NGameObject.NControl.Auction.EItemTab.Buy == itemTab;
			field.Auction.Control.buyTab.SetActive(buy);
			field.Auction.Control.SellTab.SetActive(!buy);
		}

		/// <summary>
		/// Every popup of the auction closes (the auction window itself stays).
		/// </summary>
		public static void AuctionPopupAllClose()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field)
				return;

			// Each slot is nulled after unloading so that the null checks in the open methods let
			// the popup load again.
			Unload(field.AuctionSellInfoPopup); field.AuctionSellInfoPopup = null;
			Unload(field.AuctionRegistPopup); field.AuctionRegistPopup = null;
			Unload(field.AuctionBuyRegistSlotPopup); field.AuctionBuyRegistSlotPopup = null;
			Unload(field.AuctionBuyItemPopup); field.AuctionBuyItemPopup = null;
			Unload(field.AuctionBuyItemComplatePopup); field.AuctionBuyItemComplatePopup = null;
			Unload(field.AuctionTradeCancelPopup); field.AuctionTradeCancelPopup = null;
			Unload(field.AuctionBuyRegistSlotComplatePopup); field.AuctionBuyRegistSlotComplatePopup = null;
			Unload(field.AuctionSoldOutPopup); field.AuctionSoldOutPopup = null;
			// The notice popup closes through its own static Close instead of Unload.
			NGameObject.NObject.NField.NControl.AuctionNoticePopup.Close();
			Unload(field.AuctionOverhaulPopup); field.AuctionOverhaulPopup = null;
			Unload(field.AuctionUnablePopup); field.AuctionUnablePopup = null;
		}

		/// <summary>
		/// Lets the type argument of Loader be inferred from each field's type.
		/// </summary>
		private static void Unload<T>(T objectControl) where T : NGameObject.NObject.AObjectControl, new()
		{
			NResource.NUI.Loader<T>.Unload(objectControl);
		}
	}
}
