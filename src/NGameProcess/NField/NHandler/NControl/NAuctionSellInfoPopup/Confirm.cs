namespace NGameProcess.NField.NHandler.NControl.NAuctionSellInfoPopup
{
	/// <summary>
	/// The sell popup's confirm: the item's whole stack is registered for the typed price (the
	/// server refuses a price of none).
	/// </summary>
	public class Confirm : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameObject.NObject.NField.NControl.AuctionSellInfoPopup popup = NGameObject.NObject.Static.Instance.Field.AuctionSellInfoPopup;
			if (null == popup || null == popup.FocusItem)
				return;

			Logic.NFeature.Item item = popup.FocusItem;
			Logic.NPerform.NGame.NAuction.QA_ItemSalesRegistration.Send(0, (long)item.Base.ItemNo, Logic.NFeature.Item.GetStackCount(item), popup.sellPrice);
		}
	}
}
