/*
 * On release, sends the receive-money request for the captured listing, with its auction number,
 * item number, table index, sell price and upgrade count. Nothing is sent when the listing is
 * null, when no auction object exists on Field, or when CanUseResponse(true) refuses.
 */
namespace NGameProcess.NField.NHandler.NControl.NAuction.NSell
{
	/// <summary>
	/// Collects the money of a sold listing, when the auction can take a request.
	/// </summary>
	public class SellMoneyWithdrawButton : NBase.NObject.IHandler
	{
		private Logic.NFeature.NProperty.Auction.AuctionItem auctionItem;

		public SellMoneyWithdrawButton(Logic.NFeature.NProperty.Auction.AuctionItem auctionItem)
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

			Logic.NPerform.NGame.NAuction.QA_ReceiveMoney.Send(auctionItem.AuctionNo, auctionItem.ItemNo, auctionItem.Flyweight.Index, auctionItem.SellPrice, auctionItem.UpgradeDefaultCount);
		}
	}
}
