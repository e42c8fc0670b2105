namespace NGameProcess.NField.NHandler.NControl.NAuctionBuyItemPopup
{
	/// <summary>
	/// Submit button of the purchase popup: the listing is bought when the bag holds its price,
	/// and the popup closes.
	/// </summary>
	public class Submit : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.AuctionBuyItemPopup == null || field.AuctionBuyItemPopup.FocusItem == null)
				return;

			Logic.NFeature.NProperty.Auction.AuctionItem auctionItem = field.AuctionBuyItemPopup.FocusItem;
			if (Logic.Static.Entity.User.Bag.Money < auctionItem.SellPrice)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Bag_LackMoney");
				return;
			}

			Logic.NPerform.NGame.NAuction.QA_PurchaseItem.Send(auctionItem.AuctionNo, auctionItem.CharNo, auctionItem.ItemNo, auctionItem.Flyweight.Index, auctionItem.SellPrice, auctionItem.CreateTime, auctionItem.UpgradeDefaultCount);

			new Close().OnUp();
		}
	}
}
