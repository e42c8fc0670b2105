/*
 * Exposes the slot-registration-complete popup's control. Close does nothing when no popup is
 * loaded; otherwise it unloads the popup and sets the field's reference to null.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using Swift.Infra;

namespace NGameObject.NObject.NField.NControl
{
	public class AuctionBuyRegistSlotComplatePopup : AObjectControl
	{
		public NGameObject.NControl.AuctionBuyRegistSlotComplatePopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.AuctionBuyRegistSlotComplatePopup;
			}
		}

		public static void Close()
		{
			Field field = Static.Instance.Field;
			if (field.AuctionBuyRegistSlotComplatePopup == null)
			{
				return;
			}
			Loader<AuctionBuyRegistSlotComplatePopup>.Unload(field.AuctionBuyRegistSlotComplatePopup);
			field.AuctionBuyRegistSlotComplatePopup = null;
		}
	}
}
