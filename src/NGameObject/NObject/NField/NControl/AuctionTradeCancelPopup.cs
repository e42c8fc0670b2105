/*
 * Holds the auction item the trade-cancel popup focuses on next to its control. Close does nothing
 * without a loaded popup; otherwise it clears FocusItem, unloads the popup and sets the field's
 * reference to null.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using Swift.Infra;
using static Logic.NFeature.NProperty.Auction;

namespace NGameObject.NObject.NField.NControl
{
	public class AuctionTradeCancelPopup : AObjectControl
	{
		public AuctionItem FocusItem { get; set; }

		public NGameObject.NControl.AuctionTradeCancelPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.AuctionTradeCancelPopup;
			}
		}

		public static void Close()
		{
			Field field = Static.Instance.Field;
			if (field.AuctionTradeCancelPopup == null)
			{
				return;
			}
			field.AuctionTradeCancelPopup.FocusItem = null;
			Loader<AuctionTradeCancelPopup>.Unload(field.AuctionTradeCancelPopup);
			field.AuctionTradeCancelPopup = null;
		}
	}
}
