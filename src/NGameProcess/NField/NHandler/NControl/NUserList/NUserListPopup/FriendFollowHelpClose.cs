/*
 * Closes the friend-follow help panel inside the user list popup when the button is released;
 * press, long-press and hover do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup
{
    public class FriendFollowHelpClose : global::NBase.NObject.IHandler
    {
        public FriendFollowHelpClose()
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
            // The user list is read from the shared field object, so it must be loaded when this
            // handler fires.
            NGameObject.NControl.UserList control = NGameObject.NObject.Static.Instance.Field.UserList.Control;

            control.UserListSet.UserListPopup.FriendFollow.FriendFollowHelp.Close();
        }
    }
}
