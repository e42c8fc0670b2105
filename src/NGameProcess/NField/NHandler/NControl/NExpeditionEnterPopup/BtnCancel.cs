/*
 * Cancel button of the expedition entry popup. Releasing it closes the popup through
 * Expedition.OnEnterPopupClose; down, long-down and hover do nothing.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NControl;
using NGameProcess.NField.NFunction.NResource;

namespace NGameProcess.NField.NHandler.NControl.NExpeditionEnterPopup
{
	public class BtnCancel : IHandler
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
			NGameProcess.NField.NFunction.NExpedition.Expedition.OnEnterPopupClose();
		}
    }
}
