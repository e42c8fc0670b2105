/*
 * Exposes the slot-registration popup's control. Close returns early when no popup is loaded;
 * otherwise it unloads the popup and sets the field's reference to null.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using Swift.Infra;

namespace NGameObject.NObject.NField.NControl
{
	public class AuctionBuyRegistSlotPopup : AObjectControl
	{
		public NGameObject.NControl.AuctionBuyRegistSlotPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.AuctionBuyRegistSlotPopup;
			}
		}

		public static void Close()
		{
			Field field = Static.Instance.Field;
			if (field.AuctionBuyRegistSlotPopup == null)
			{
				return;
			}
			Loader<AuctionBuyRegistSlotPopup>.Unload(field.AuctionBuyRegistSlotPopup);
			field.AuctionBuyRegistSlotPopup = null;
		}
	}
}
