/*
 * Cancelling the toad hammer confirmation window on release unloads its UI through the generic
 * loader and then clears the field's reference to it. No request is sent, so the item is left
 * unchanged.
 */
using NGameObject.NControl.NItemPopupUpgradePopup;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NUpgradePopup.NToadHammer.NConfirm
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

            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NItemPopupUpgradePopup.UpgradeToadHammerConfirmPopup>.Unload(field.UpgradeToadHammerConfirmPopup);
            // Clearing the reference after unloading stops the field from pointing at an unloaded
            // window, so later null checks treat it as closed.
            field.UpgradeToadHammerConfirmPopup = null;
        }
    }
}
