/*
 * Releasing the toad hammer item button opens the item selection window for the toad hammer flow.
 * The other pointer events are empty.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NUpgradePopup.NToadHammer
{
    public class ItemSelect : NBase.NObject.IHandler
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
            NFunction.NItemPopup.NInnerPopupSet.NDraw.UpgradePopup.OpenToadHammerItemSelect();
        }
    }
}
