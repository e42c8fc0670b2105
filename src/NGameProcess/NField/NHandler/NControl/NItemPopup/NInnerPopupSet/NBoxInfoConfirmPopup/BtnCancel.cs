/*
 * Cancel button of the box confirmation popup, which closes that inner popup by its type when
 * released.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NBoxInfoConfirmPopup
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
            // Only this popup's type is passed, so the call closes just this popup.
            NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Close(
                NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupBoxInfoConfirmPopup);
        }
    }
}
