/*
 * Acknowledges the toad hammer success result on release. The follow-up is left to the upgrade
 * popup's drawing functions.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NUpgradePopup.NToadHammer.NResult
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
            NFunction.NItemPopup.NInnerPopupSet.NDraw.UpgradePopup.ConfirmToadHammerSuccess();
        }
    }
}
