/*
 * Holds the item shown by the purchase-complete popup next to its control. Close does nothing when
 * none is loaded; otherwise it clears FocusItem, unloads the popup and nulls the field's
 * reference.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using Swift.Infra;

namespace NGameObject.NObject.NField.NControl
{
	public class AuctionBuyItemComplatePopup : AObjectControl
	{
		public Logic.NFeature.Item FocusItem;

		public NGameObject.NControl.AuctionBuyItemComplatePopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.AuctionBuyItemComplatePopup;
			}
		}

		public static void Close()
		{
			Field field = Static.Instance.Field;
			if (field.AuctionBuyItemComplatePopup == null)
			{
				return;
			}
			field.AuctionBuyItemComplatePopup.FocusItem = null;
			Loader<AuctionBuyItemComplatePopup>.Unload(field.AuctionBuyItemComplatePopup);
			field.AuctionBuyItemComplatePopup = null;
		}
	}
}
