/*
 * Handles the disabled invite-friend button: on release it reads a message key from
 * Static.Instance.Temp.Key and shows it as a system notice.
 */
using UIBase.NComponent;
using NGameProcess.NField.NFunction.NUI;

namespace NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup
{
    public class UserSearchSuccessInviteFriendDisable : global::NBase.NObject.IHandler
    {
        public UserSearchSuccessInviteFriendDisable()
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
