/*
 * On release, sends the nickname change request and then closes the confirmation popup.
 */
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction;
using NGameProcess.NStatic;

namespace NGameProcess.NField.NHandler.NControl.NNicknameChange.NConfirm
{
    public class Confirm : NBase.NObject.IHandler
    {
        public Confirm()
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
         // The send runs before the popup is closed.
         NGameProcess.NField.NFunction.NicknameChange.Send();
         NGameProcess.NField.NFunction.NicknameChange.CloseConfirmPopup();
        }
    }
}
