/*
 * Backs out of the nickname confirmation. It closes the confirm popup and reopens the change popup
 * for the same item handle.
 */
namespace NGameProcess.NField.NHandler.NControl.NNicknameChange.NConfirm
{
    public class Cancel : NBase.NObject.IHandler
    {
        public Cancel()
        {
        }
        // Public
        public void OnDown()
        {
        }
        public void OnLongDown()
        {
        }
        public void OnHover()
        {
        }
        // Public
        public void OnUp()
        {
         NGameProcess.NField.NFunction.NicknameChange.CloseConfirmPopup();
            // ItemHandle is read from the NickNameChangePopupField type, not from an instance, so
            // it is shared state.
            ulong itemHandle = NGameObject.NObject.NField.NControl.NickNameChangePopupField.ItemHandle;
         NGameProcess.NField.NFunction.NicknameChange.Open( itemHandle, NGameObject.NObject.NField.NControl.NickNameChangePopupField.NickNameChangePopupType.ChangePopup);
        }
    }
}
