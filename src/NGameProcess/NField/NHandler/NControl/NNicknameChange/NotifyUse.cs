/*
 * On release, closes the notify popup and opens the change-nickname popup, the reverse of Notify.
 */
namespace NGameProcess.NField.NHandler.NControl.NNicknameChange
{
    public class NotifyUse : NBase.NObject.IHandler
    {
        public NotifyUse()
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
   NGameProcess.NField.NFunction.NicknameChange.CloseNotifyPopup();
   NGameProcess.NField.NFunction.NicknameChange.OpenChangeNickNamePopup();
        }
    }
}
