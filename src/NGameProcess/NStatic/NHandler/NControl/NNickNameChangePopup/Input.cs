/*
 * On release, clears the popup's pending nickname and reopens the keyboard with the nickname
 * popup's input callback.
 */
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NNickNameChangePopup
{
    public class Input : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NObject.NStatic.NControl.NickNameChangePopup popup = NGameObject.NObject.NStatic.Static.Instance.NickNameChangePopup;
            if (null == popup) { return; }

            // Because it is cleared first, confirming without new input meets the empty-name
            // notice unless the callback sets a name.
            popup.NewNickName = string.Empty;

            Keyboard.Close();
            Keyboard.Open(NGameProcess.NStatic.NFunction.NickNameChangePopup.CallbackInput, true);
        }
    }
}
