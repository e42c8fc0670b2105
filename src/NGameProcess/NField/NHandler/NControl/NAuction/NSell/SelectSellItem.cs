/*
 * On release, a bag item on the auction sell tab builds an item popup request and passes it to the
 * item popup opener. The main pane gets sell contents and the sell button; the compare pane gets
 * no contents. Only release acts; press, long press and hover do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NAuction.NSell
{
	/// <summary>
	/// A bag item of the sell tab pressed: its item popup opens with the auction's sell button.
	/// </summary>
	public class SelectSellItem : NBase.NObject.IHandler
	{
		private Logic.NFeature.Item item;

		public SelectSellItem(Logic.NFeature.Item item)
		{
			this.item = item;
		}

		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameObject.NControl.NItemPopup.NData.OpenPopupData openPopupData = new NGameObject.NControl.NItemPopup.NData.OpenPopupData();
			openPopupData.BaseOpenType = new NGameObject.NControl.NItemPopup.NData.OpenPopupData.OpenType(NGameObject.NControl.NItemPopup.Types.ContentsType.Auction_Sell, NGameObject.NControl.NItemPopup.Types.ButtonType.Auction_Sell, (NGameObject.NControl.NItemPopup.NData.ContentsData)null, true);
			openPopupData.CompareOpenType = new NGameObject.NControl.NItemPopup.NData.OpenPopupData.OpenType(NGameObject.NControl.NItemPopup.Types.ContentsType.None, NGameObject.NControl.NItemPopup.Types.ButtonType.Compare, (NGameObject.NControl.NItemPopup.NData.ContentsData)null, true);
			openPopupData.ItemFeature = item;
			// Both the feature and the flyweight come from the captured item, so the popup shows
			// this bag item's own table entry.
			openPopupData.ItemFlyweight = item.Base.Flyweight;
			NGameProcess.NField.NFunction.NItemPopup.ItemPopup.Open(openPopupData);
		}
	}
}
