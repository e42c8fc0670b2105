namespace NGameProcess.NField.NHandler.NControl.NAuction.NSell
{
	/// <summary>
	/// Withdraws a listing from the auction (the deal is cancelled and the item comes back), when
	/// the auction can take a request; an open cancel question closes.
	/// </summary>
	public class SellItemWithDrawButton : NBase.NObject.IHandler
	{
		private Logic.NFeature.NProperty.Auction.AuctionItem auctionItem;

		public SellItemWithDrawButton(Logic.NFeature.NProperty.Auction.AuctionItem auctionItem)
		{
			this.auctionItem = auctionItem;
		}

		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (auctionItem == null || field.Auction == null || false == field.Auction.CanUseResponse(true))
				return;

			Logic.NPerform.NGame.NAuction.QA_CancelDeal.Send(auctionItem.AuctionNo, auctionItem.ItemNo, auctionItem.Flyweight.Index, auctionItem.SellPrice, auctionItem.UpgradeDefaultCount, auctionItem.CreateTime);
			NGameObject.NObject.NField.NControl.AuctionTradeCancelPopup.Close();
		}
	}
}
