/*
 * Confirming the upgrade question on release closes the ask window and then opens the upgrade
 * mini-game window. Both steps go through the upgrade popup's drawing functions.
 */
using NGameObject.NControl.NItemPopup.NPopup.NVariable;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NUpgradePopup
{
    public class ConfirmUpgradeAsk : NBase.NObject.IHandler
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
            // The ask window is taken down before the mini-game window is put up, so the two are
            // never shown together by this handler.
            NFunction.NItemPopup.NInnerPopupSet.NDraw.UpgradePopup.CloseUpgradeAskPopup();
            NFunction.NItemPopup.NInnerPopupSet.NDraw.UpgradePopup.OpenUpgradeMiniGamePopup();
        }
    }
}
