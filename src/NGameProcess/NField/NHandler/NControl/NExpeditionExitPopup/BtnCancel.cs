/*
 * Dismisses the expedition exit popup without leaving. If the popup and its control exist, the
 * popup is unloaded through Loader and the field reference is cleared.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpeditionExitPopup
{
    using NBase.NObject;
    using NGameObject.NControl;
    using NGameObject.NObject.NField;
    using NGameProcess.NField;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using UIBase.NComponent.NList;
    using UIBase.NObject;

    public class BtnCancel : IHandler
    {
        public void OnDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnUp()
        {
            global::NGameObject.NObject.Field field = global::NGameObject.NObject.Static.Instance.Field;
            // Checking both the wrapper and its Control makes presses after the popup is gone do
            // nothing.
            if ((field.ExpeditionExitPopup != null) && !(null == field.ExpeditionExitPopup.Control))
            {
                global::NGameObject.NControl.ExpeditionExitPopup control = field.ExpeditionExitPopup.Control;
                Loader<global::NGameObject.NObject.NField.NControl.ExpeditionExitPopup>.Unload(field.ExpeditionExitPopup);
                // Clearing the reference is what makes the null check above fail on later presses.
                field.ExpeditionExitPopup = null;
            }
        }
    }
}
