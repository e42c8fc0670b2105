/*
 * Cancel button of the drop confirmation popup, which closes that inner popup by its type when
 * released.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NDropPopup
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
            // Only the drop popup's type is passed, so no other popup closes.
            NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Close(
                NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupDropPopup);
        }
    }
}
