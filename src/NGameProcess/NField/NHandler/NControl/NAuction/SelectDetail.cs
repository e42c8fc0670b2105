/*
 * On release, an auction search listing opens its item popup. The listing is wrapped in
 * search-select contents, and the main pane gets buy contents and the buy button. The compare pane
 * gets no contents. The item feature and flyweight both come from the listing rather than from the
 * bag.
 */
namespace NGameProcess.NField.NHandler.NControl.NAuction
{
	/// <summary>
	/// A listing pressed: its item popup opens with the auction's buy button.
	/// </summary>
	public class SelectDetail : NBase.NObject.IHandler
	{
		private Logic.NFeature.NProperty.Auction.AuctionItem auctionItem;

		public SelectDetail(Logic.NFeature.NProperty.Auction.AuctionItem auctionItem)
		{
			this.auctionItem = auctionItem;
		}

		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameObject.NControl.NItemPopup.NData.ContentsData contentsData = new NGameObject.NControl.NItemPopup.NData.ContentsData();
			// Unlike the sell tab handler, the contents carry the whole listing, so the buy pane
			// gets the listing itself and not only its item.
			contentsData.AuctionSearchItemSelect = new NGameObject.NControl.NItemPopup.NData.ContentsData.AuctionSearchItemSelectData(auctionItem);
			NGameObject.NControl.NItemPopup.NData.OpenPopupData openPopupData = new NGameObject.NControl.NItemPopup.NData.OpenPopupData();
			openPopupData.BaseOpenType = new NGameObject.NControl.NItemPopup.NData.OpenPopupData.OpenType(NGameObject.NControl.NItemPopup.Types.ContentsType.Auction_Buy, NGameObject.NControl.NItemPopup.Types.ButtonType.Auction_Buy, contentsData, true);
			openPopupData.CompareOpenType = new NGameObject.NControl.NItemPopup.NData.OpenPopupData.OpenType(NGameObject.NControl.NItemPopup.Types.ContentsType.None, NGameObject.NControl.NItemPopup.Types.ButtonType.Compare, (NGameObject.NControl.NItemPopup.NData.ContentsData)null, true);
			// auctionItem is read without a null check, so the constructor must be given a
			// listing.
			openPopupData.ItemFeature = auctionItem.Item;
			openPopupData.ItemFlyweight = auctionItem.Flyweight;
			NGameProcess.NField.NFunction.NItemPopup.ItemPopup.Open(openPopupData);
		}
	}
}
