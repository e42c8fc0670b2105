/*
 * Confirm button of the box open fail popup, which ends the whole box flow when released.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NBoxInfoFailPopup
{
    public class BtnConfirm : NBase.NObject.IHandler
    {
        public BtnConfirm()
        {
        }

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
            // Closes every inner popup of the item popup at once, not just this one.
            NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.Static.Instance.CloseAll();
        }
    }
}
