/*
 * On release, clears the pending new nickname and reopens the on-screen keyboard with
 * NicknameChange.CallbackInput. Nothing happens if the popup field is absent.
 */
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NStatic;

namespace NGameProcess.NField.NHandler.NControl.NNicknameChange
{
    public class Input : NBase.NObject.IHandler
    {
        public Input()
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
            NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;

            NickNameChangePopupField field = objectField.NicknameChangePopupField;
            if (null == field)
            {
                return;
            }

	    field.NewNickName = string.Empty;

            // The keyboard is closed first, so any keyboard already open is replaced rather than
            // layered.
            Keyboard.Close();
            Keyboard.Open(NGameProcess.NField.NFunction.NicknameChange.CallbackInput, true );
        }
    }
}
