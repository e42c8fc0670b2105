/*
 * Confirm button of the not-enough-cash popup. It hides the popup and then calls
 * CristalCharge.Open.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NControl;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NInfoPopup.NCashNotEnoughPopup
{
	public class Confirm : IHandler
    {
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
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			MiniDungeonPopup miniDungeonPopupController = field.MiniDungeonPopup.Control;
			miniDungeonPopupController.InfoPopup.CashNotEnoughPopup.gameObject.SetActive(false);

			NGameProcess.NStatic.NFunction.CristalCharge.Open();
		}
    }
}
