namespace NGameProcess.NField.NHandler.NControl.NAuction
{
	/// <summary>
	/// A sub category of the search menu pressed: its items are searched, when the auction can take
	/// a request.
	/// </summary>
	public class SelectCategory : NBase.NObject.IHandler
	{
		private int auctionOrder;
		private int firstOrder;
		private int secondOrder;
		private int thirdOrder;

		public SelectCategory(int auctionOrder, int firstOrder, int secondOrder, int thirdOrder)
		{
			this.auctionOrder = auctionOrder;
			this.firstOrder = firstOrder;
			this.secondOrder = secondOrder;
			this.thirdOrder = thirdOrder;
		}

		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.Auction || false == field.Auction.CanUseResponse(true))
				return;

			NGameProcess.NField.NFunction.Auction.Search(auctionOrder, firstOrder, secondOrder, thirdOrder);
		}
	}
}
