/*
 * Handles the disabled invite-guild button: on release it shows the message key stored in
 * Static.Instance.Temp.Key as a system notice.
 */
using UIBase.NComponent;
using NGameProcess.NField.NFunction.NUI;

namespace NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup
{
    public class UserSearchSuccessInviteGuildDisable : global::NBase.NObject.IHandler
    {
        public UserSearchSuccessInviteGuildDisable()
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
            string str = (string)Static.Instance.Temp.Key;
            // A null or empty key shows nothing.
            if (!string.IsNullOrEmpty(str))
            {
                SystemMessage.Notify(str);
            }
        }
    }
}
