/*
 * Confirming the toad hammer window on release hands off to the upgrade popup's drawing functions
 * to send the toad hammer request. This handler reads and changes no state of its own.
 */
using NGameObject.NControl.NItemPopup;
using NGameObject.NControl.NItemPopup.NData;
using NGameObject.NControl.NItemPopup.NPopup.NVariable;
using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NUpgradePopup.NToadHammer.NConfirm
{
    public class Confirm : NBase.NObject.IHandler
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
            NFunction.NItemPopup.NInnerPopupSet.NDraw.UpgradePopup.SendToadHammer();
        }
    }
}
