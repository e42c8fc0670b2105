/*
 * Requests the mini profile of the user selected in the search result popup, then closes the user
 * list and unloads its UI resource.
 */
using Logic.NPerform;

namespace NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup
{
    public class UserSearchSuccessUserInfo : global::NBase.NObject.IHandler
    {
        public UserSearchSuccessUserInfo()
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
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.UserList control = field.UserList.Control;
            NGameObject.NControl.NUserList.NPopup.UserSearchSuccess userSearchSuccess = control.UserListSet.UserListPopup.UserSearchSuccess;

            // The request is sent before closing, because SelectUserData belongs to the popup that
            // is about to be unloaded.
            Logic.NPerform.NGame.NUser.QA_UserMiniView.Send(userSearchSuccess.SelectUserData.CharNo);
            control.Close();
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.UserList>.Unload(field.UserList);
            // Clearing the reference after unloading keeps Field.UserList from pointing at the
            // unloaded list.
            field.UserList = null;
        }
    }
}
