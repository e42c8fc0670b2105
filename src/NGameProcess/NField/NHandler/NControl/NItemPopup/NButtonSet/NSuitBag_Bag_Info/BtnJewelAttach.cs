/*
 * Handles release of the jewel-attach button by opening the jewel-attach inner popup, then
 * updating the item popup's own jewel-attach button.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info
{
	public class BtnJewelAttach : NBase.NObject.IHandler
	{
		private NGameObject.NControl.NItemPopup.NData.Info info;

		public BtnJewelAttach(NGameObject.NControl.NItemPopup.NData.Info info)
		{
			this.info = info;
		}

		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Open(NGameObject.NControl.NItemPopup.Types.InnerPopupType.JewelAttach, info);

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// The button is reached through the shared Field's ItemPopup, not through info.
			field.ItemPopup.Control.Popup_Base.ButtonSet.BtnJewelAttach.SetState(false, false);
		}
	}
}
