/*
 * On release, opens the nickname confirmation popup; the actual send is done by the confirm
 * popup's own handler.
 */
using NGameObject.NObject;
using NGameProcess.NStatic;

namespace NGameProcess.NField.NHandler.NControl.NNicknameChange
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
	 NGameProcess.NField.NFunction.NicknameChange.OpenConfirmPopup();
        }
    }
}
