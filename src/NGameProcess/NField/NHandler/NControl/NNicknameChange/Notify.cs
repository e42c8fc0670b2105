/*
 * On release, closes the change-nickname popup and opens the notify popup, in that order.
 */
namespace NGameProcess.NField.NHandler.NControl.NNicknameChange
{
    public class Notify : NBase.NObject.IHandler
    {
        public Notify()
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
   NGameProcess.NField.NFunction.NicknameChange.CloseChangeNickNamePopup();
   NGameProcess.NField.NFunction.NicknameChange.OpenNotifyPopup();
        }
    }
}
