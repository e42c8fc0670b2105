/*
 * Releasing the protect option applies it through the upgrade popup's drawing functions.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NUpgradePopup
{
    public class SelectProtect : NBase.NObject.IHandler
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
            NFunction.NItemPopup.NInnerPopupSet.NDraw.UpgradePopup.OnProtectSelected();
        }
    }
}
