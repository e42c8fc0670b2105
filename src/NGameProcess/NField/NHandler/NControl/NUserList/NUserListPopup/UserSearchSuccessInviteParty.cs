/*
 * Sends a party invite when the party-invite button of the search result popup is released. It
 * passes both the character number and the character name of the user in SelectUserData. The
 * handler makes no membership or permission checks of its own before sending.
 */
using UIBase.NComponent;
using ClientLogic.Table.NFlyweight.NMessage;
using ClientLogic.Table.NFlyweight.NLanguage;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NFunction.NUserList;

namespace NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup
{
    public class UserSearchSuccessInviteParty : global::NBase.NObject.IHandler
    {
        public UserSearchSuccessInviteParty()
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

            UserList.PartyInviteSend(userSearchSuccess.SelectUserData.CharNo, userSearchSuccess.SelectUserData.CharName);
        }
    }
}
