namespace NGameProcess.NField.NHandler.NSwift
{
	/// <summary>
	/// Auction replies on the field: the auction window and its popups show what the reply says.
	/// Items and money reach the bag by their own transactions; here only what is shown follows.
	/// </summary>
	class GameAuction : Logic.NEvent.IGameAuction
	{
		public GameAuction()
		{
		}

		public void OnAuctionOpen()
		{
			NFunction.Auction.Open();
		}

		/// <summary>
		/// The player's listings arrived: the sell tab lists them.
		/// </summary>
		public void OnSearchTradeItem()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.Auction)
				return;

			field.Auction.Trade.TradeItemSearchComplete();
			NFunction.Auction.ShowRegistSellList();
		}

		public void OnAuctionSellInfoPopupOpen(long itemNo, long standardPrice, long registCount)
		{
			NFunction.Auction.OpenSellInfoPopup(itemNo, standardPrice, registCount);
		}

		/// <summary>
		/// The item left the bag for its listing: the sell popup closes and the sell tab shows the
		/// bag and the listings anew.
		/// </summary>
		public void OnItemSalesRegistration(Logic.NFeature.NProperty.Auction.AuctionItem auctionItem, long commissionPrice)
		{
			NGameObject.NObject.NField.NControl.AuctionSellInfoPopup.Close();
			Refresh();
		}

		/// <summary>
		/// The listing was withdrawn and its item is back in the bag.
		/// </summary>
		public void OnCancelDeal(Logic.NFeature.NProperty.Auction.AuctionItem auctionItem, long commissionPrice)
		{
			NGameObject.NObject.NField.NControl.AuctionTradeCancelPopup.Close();
			Refresh();
		}

		/// <summary>
		/// The bought item is in the bag: the listing's popups close and the purchase-complete popup
		/// shows it.
		/// </summary>
		public void OnPurchaseItem(Logic.NFeature.Item item)
		{
			NFunction.NItemPopup.ItemPopup.CloseAll();
			NGameObject.NObject.NField.NControl.AuctionBuyItemPopup.Close();
			NFunction.Auction.OpenBuyItemComplatePopup(item);
			Refresh();
		}

		public void OnReceiveMoney(Logic.NFeature.NProperty.Auction.AuctionItem auctionItem, long commissionPrice)
		{
			NGameObject.NObject.NField.NControl.AuctionSoldOutPopup.Close();
			Refresh();
		}

		/// <summary>
		/// A listing of the player's was bought: it shows sold, its money to be taken.
		/// </summary>
		public void OnAuctionItemSoldOut(long auctionNo)
		{
			foreach (Logic.NFeature.NProperty.Auction.AuctionItem auctionItem in Logic.Static.Entity.User.Auction.TradeSellItemTree.Values)
			{
				if (auctionItem.AuctionNo == auctionNo)
					auctionItem.SellState = Logic.NFeature.NProperty.Auction.ESellState.SoldOut;
			}
			NFunction.Auction.ShowRegistSellList();
		}

		public void OnSearchSellItemSummary()
		{
			NFunction.Auction.ShowSearchSummary();
		}

		public void OnSearchSellItemDetail()
		{
			NFunction.Auction.ShowSearchDetail();
		}

		/// <summary>
		/// One more listing slot: the slot popup gives way to its purchase-complete popup.
		/// </summary>
		public void OnTradeItemExtensionSpace()
		{
			NGameObject.NObject.NField.NControl.AuctionBuyRegistSlotPopup.Close();
			NFunction.Auction.OpenBuyRegistSlotComplatePopup();
			Refresh();
		}

		public void OnCloseBuyItemPopup()
		{
			NGameObject.NObject.NField.NControl.AuctionBuyItemPopup.Close();
		}

		public void OnCloseTradeCancelPopup()
		{
			NGameObject.NObject.NField.NControl.AuctionTradeCancelPopup.Close();
		}

		public void OnCloseSellInfoPopup()
		{
			NGameObject.NObject.NField.NControl.AuctionSellInfoPopup.Close();
		}

		public void OnCloseSoldOutPopup()
		{
			NGameObject.NObject.NField.NControl.AuctionSoldOutPopup.Close();
		}

		public void OnCloseBuyRegistSlotPopup()
		{
			NGameObject.NObject.NField.NControl.AuctionBuyRegistSlotPopup.Close();
		}

		public void OnNotUseAuction()
		{
			NGameObject.NObject.NField.NControl.AuctionOverhaulPopup.Open();
		}

		public void OnAuctionUnable()
		{
			NGameObject.NObject.NField.NControl.AuctionUnablePopup.Open();
		}

		/// <summary>
		/// The refusal's message, by its error code.
		/// </summary>
		public void OnError(uint errorCode)
		{
			NFunction.NotifyServerMessage.FailMessage(errorCode);
		}

		/// <summary>
		/// The open auction shows the money, the bag and the listings anew.
		/// </summary>
		private static void Refresh()
		{
			if (null == NGameObject.NObject.Static.Instance.Field.Auction)
				return;

			NFunction.Auction.Open();
			NFunction.Auction.ShowSellBag();
			NFunction.Auction.ShowRegistSellList();
		}
	}
}
