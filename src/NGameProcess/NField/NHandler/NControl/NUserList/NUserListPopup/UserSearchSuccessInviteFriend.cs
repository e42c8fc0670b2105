/*
 * Sends a friend invite when the invite-friend button of the search result popup is released. The
 * invite uses the character number of the user held in the popup's SelectUserData.
 */
using ClientLogic.Table.NFlyweight.NMessage;

namespace NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup
{
    public class UserSearchSuccessInviteFriend : global::NBase.NObject.IHandler
    {
        public UserSearchSuccessInviteFriend()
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
            NGameObject.NControl.NUserList.NPopup.UserSearchSuccess userSearchSuccess = control.UserListSet.UserListPopup.UserSearchSuccess;

            // SelectUserData must already be filled by the search result before this button can
            // act.
            NGameProcess.NField.NFunction.NUserList.UserList.FriendInviteSend(userSearchSuccess.SelectUserData.CharNo);
        }
    }
}
