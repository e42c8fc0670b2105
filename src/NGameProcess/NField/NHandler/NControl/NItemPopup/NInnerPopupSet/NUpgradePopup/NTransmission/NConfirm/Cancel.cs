/*
 * Cancelling the transmission confirmation window on release unloads it through the generic loader
 * and clears the field's reference. No transmission request is sent.
 */
using NGameObject.NControl.NItemPopupUpgradePopup;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NUpgradePopup.NTransmission.NConfirm
{
    public class Cancel : NBase.NObject.IHandler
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
            Loader<NGameObject.NObject.NField.NControl.NItemPopupUpgradePopup.UpgradeTransmissionConfirmPopup>.Unload(field.UpgradeTransmissionConfirmPopup);
            // The reference is cleared after Unload receives the live object, so the field never
            // keeps a handle to an unloaded window.
            field.UpgradeTransmissionConfirmPopup = null;
        }
    }
}
