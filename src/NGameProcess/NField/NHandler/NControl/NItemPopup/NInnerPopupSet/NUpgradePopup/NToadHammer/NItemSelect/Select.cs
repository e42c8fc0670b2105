/*
 * Releasing a row's select button in the toad hammer item list chooses that item. The choice is
 * made through the upgrade popup's drawing functions, and no state is kept here.
 */
using NGameObject.NControl.NItemPopup.NPopup.NVariable;
using NGameObject.NControl.NItemPopupUpgradePopup;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NUpgradePopup.NToadHammer.NItemSelect
{
    public class Select : NBase.NObject.IHandler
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
            NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw.UpgradePopup.SelectToadHammerItem();
        }
    }
}
