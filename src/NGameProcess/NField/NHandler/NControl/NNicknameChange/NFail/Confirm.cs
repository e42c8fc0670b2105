/*
 * On release, closes the nickname change failure popup and does nothing else.
 */
using NGameObject.NObject;
using NGameProcess.NField.NFunction;
using NGameProcess.NStatic;

namespace NGameProcess.NField.NHandler.NControl.NNicknameChange.NFail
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
         NGameProcess.NField.NFunction.NicknameChange.CloseFailPopup();
        }
    }
}
