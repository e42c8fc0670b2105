/*
 * OK button of the expedition restriction popup. On release it unloads the popup through the UI
 * loader and clears the field's reference, provided both the popup and its control exist.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject.NField.NControl;

namespace NGameProcess.NField.NHandler.NControl.NExpeditionRestrictionPopup
{
	public class BtnOk : IHandler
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
			if ( field.ExpeditionRestrictionPopup == null )
			{
				return;
			}

			// A popup object without a control is left loaded and still referenced.
			if ( null == field.ExpeditionRestrictionPopup.Control )
			{
				return;
			}

			NGameObject.NControl.ExpeditionRestrictionPopup expeditionLimitMonsterPopupControl = field.ExpeditionRestrictionPopup.Control;

			Loader< NGameObject.NObject.NField.NControl.ExpeditionRestrictionPopup >.Unload(field.ExpeditionRestrictionPopup);
			// Clearing the reference makes any further press return at the first check.
			field.ExpeditionRestrictionPopup = null;
		}
    }
}
