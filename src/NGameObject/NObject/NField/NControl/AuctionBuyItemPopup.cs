/*
 * Holds the auction item the buy popup focuses on next to its control. Close does nothing without
 * a loaded popup; otherwise it clears FocusItem, unloads it and sets the field's reference to
 * null.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using Swift.Infra;
using static Logic.NFeature.NProperty.Auction;
namespace NGameObject.NObject.NField.NControl
{
	public class AuctionBuyItemPopup : AObjectControl
	{
		public AuctionItem FocusItem;

		public NGameObject.NControl.AuctionBuyItemPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.AuctionBuyItemPopup;
			}
		}

		public static void Close()
		{
			Field field = Static.Instance.Field;
			if (field.AuctionBuyItemPopup == null)
			{
				return;
			}
			field.AuctionBuyItemPopup.FocusItem = null;
			Loader<AuctionBuyItemPopup>.Unload(field.AuctionBuyItemPopup);
			field.AuctionBuyItemPopup = null;
		}
	}
}
