/*
 * Drives the nickname search box. Releasing the box clears the stored nickname, its label and the
 * over-length flag, then opens the on-screen keyboard with CallbackInput as the receiver. Each
 * callback either rejects over-long text or copies it into the popup. The final callback closes
 * the keyboard and sends a nickname search when the text is not empty.
 */
namespace NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup
{
    public class UserSearchInputBox : global::NBase.NObject.IHandler
    {
        public UserSearchInputBox()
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
            NGameObject.NControl.UserList control = NGameObject.NObject.Static.Instance.Field.UserList.Control;
            NGameObject.NControl.NUserList.NPopup.UserSearch userSearch = control.UserListSet.UserListPopup.UserSearch;

            userSearch.NickNameValue = string.Empty;
            userSearch.TextNickName.SetText(string.Empty, false);
            // Clearing the flag lets the next over-length input show its warning again.
            userSearch.MaxMessageLengthFlag = false;

            NGameProcess.NStatic.Keyboard.Open(new NGameObject.NObject.NStatic.Keyboard.InputCallback(this.CallbackInput), true);
        }
        public void CallbackInput(string text, bool isEnd)
        {
            NGameObject.NControl.UserList control = NGameObject.NObject.Static.Instance.Field.UserList.Control;
            NGameObject.NControl.NUserList.NPopup.UserSearch userSearch = control.UserListSet.UserListPopup.UserSearch;

            // Text longer than MaxMessageLength is dropped, and the warning shows only once until
            // valid text clears the flag. For example, with MaxMessageLength 12, typing 13
            // characters twice gives one notice. The early return also skips the end handling, so
            // the keyboard stays open.
            if (userSearch.MaxMessageLength < text.Length)
            {
                if (!userSearch.MaxMessageLengthFlag)
                {
                    userSearch.MaxMessageLengthFlag = true;
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Chat_MaxMessageLength_Over");
                }
                return;
            }
            else
            {
                userSearch.MaxMessageLengthFlag = false;
                userSearch.NickNameValue = text;
                userSearch.TextNickName.SetText(text, false);
            }

            if (isEnd)
            {
                NGameProcess.NStatic.Keyboard.Close();
                if (userSearch.NickNameValue.Equals(string.Empty)) return;

                Logic.NPerform.NGame.NUser.QA_NickNameSearch.Send(userSearch.NickNameValue);

                // The box is emptied after sending so the next search starts blank.
                userSearch.NickNameValue = string.Empty;
                userSearch.TextNickName.SetText(string.Empty, false);
                userSearch.MaxMessageLengthFlag = false;
            }
        }
    }
}
