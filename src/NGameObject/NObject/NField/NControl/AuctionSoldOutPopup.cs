/*
 * Holds the auction item shown by the sold-out popup next to its control. Close does nothing
 * without a loaded popup; otherwise it clears auctionItem, unloads the popup and sets the field's
 * reference to null.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using Swift.Infra;
using static Logic.NFeature.NProperty.Auction;

namespace NGameObject.NObject.NField.NControl
{
	public class AuctionSoldOutPopup : AObjectControl
	{
		public AuctionItem auctionItem;
		public NGameObject.NControl.AuctionSoldOutPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.AuctionSoldOutPopup;
			}
		}

		public static void Close()
		{
			Field field = Static.Instance.Field;
			if (field.AuctionSoldOutPopup == null)
			{
				return;
			}
			field.AuctionSoldOutPopup.auctionItem = null;
			Loader<AuctionSoldOutPopup>.Unload(field.AuctionSoldOutPopup);
			field.AuctionSoldOutPopup = null;
		}
	}
}
