/*
 * Confirm button of the expedition not-open popup. On release it unloads the popup through the UI
 * loader and clears the field's reference to it.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject.NField.NControl;

namespace NGameProcess.NField.NHandler.NControl.NExpeditionNotOpenPopup
{
	public class BtnConfirm : IHandler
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
			if ( field.ExpeditionNotOpenPopup == null )
			{
				return;
			}

			// A popup object that has no control is left loaded and referenced.
			if ( null == field.ExpeditionNotOpenPopup.Control )
			{
				return;
			}

			NGameObject.NControl.ExpeditionNotOpenPopup expeditionClearPopupControl = field.ExpeditionNotOpenPopup.Control;

			Loader< NGameObject.NObject.NField.NControl.ExpeditionNotOpenPopup >.Unload(field.ExpeditionNotOpenPopup);
			// Once the reference is null, a later press returns at the first check.
			field.ExpeditionNotOpenPopup = null;
		}
    }
}
