/*
 * Cancel button of the box choice confirmation inner popup, which closes only that inner popup
 * when released.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NBoxInfoChoiceConfirmPopup
{
    public class BtnCancel : NBase.NObject.IHandler
    {
        public BtnCancel()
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
            // Closes the popup by its type through the shared inner popup set.
            NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Close(
                NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupBoxInfoChoiceConfirmPopup);
        }
    }
}
