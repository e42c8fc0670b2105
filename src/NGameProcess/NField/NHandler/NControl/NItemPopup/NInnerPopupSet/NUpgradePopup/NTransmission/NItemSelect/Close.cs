/*
 * Closes the transmission item selection list on release. Its UI is unloaded through the generic
 * loader, and the field's reference is cleared so the list counts as closed.
 */
using NGameObject.NControl.NItemPopup.NPopup.NVariable;
using NGameObject.NControl.NItemPopupUpgradePopup;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NUpgradePopup.NTransmission.NItemSelect
{
    public class Close : NBase.NObject.IHandler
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

            Loader<NGameObject.NObject.NField.NControl.NItemPopupUpgradePopup.UpgradeTransmissionItemSelect>.Unload(field.UpgradeTransmissionItemSelect);
            // Nulling the field after Unload, not before, makes sure the loader is handed the
            // actual list object to release.
            field.UpgradeTransmissionItemSelect = null;
        }
    }
}
