/*
 * Closes the upgrade result window when the pointer is released. The down, long-press and hover
 * events do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NUpgradePopup
{
    public class CloseUpgradeResultPopup : NBase.NObject.IHandler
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
            NFunction.NItemPopup.NInnerPopupSet.NDraw.UpgradePopup.CloseUpgradeResultPopup();
        }
    }
}
