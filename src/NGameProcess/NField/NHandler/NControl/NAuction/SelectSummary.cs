namespace NGameProcess.NField.NHandler.NControl.NAuction
{
	/// <summary>
	/// An item of the search pressed: its listings are asked, when the auction can take a request.
	/// </summary>
	public class SelectSummary : NBase.NObject.IHandler
	{
		private ushort itemIndex;

		public SelectSummary(ushort itemIndex)
		{
			this.itemIndex = itemIndex;
		}

		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.Auction || false == field.Auction.CanUseResponse(true))
				return;

			field.Auction.SearchStart();
			field.Auction.SearchDetailAuctionNo = 0;
			Logic.NPerform.NGame.NAuction.QA_SearchSellItemDetail.Send(itemIndex, field.Auction.SearchDetailAuctionNo);
		}
	}
}
