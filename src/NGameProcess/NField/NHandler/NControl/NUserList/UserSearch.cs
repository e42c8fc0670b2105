/*
 * Opens the user-search popup when the user list's search button is released. Where the
 * party-invite handler passes a character name, this one passes an empty string as the popup
 * argument.
 */
namespace NGameProcess.NField.NHandler.NControl.NUserList
{
    public class UserSearch : global::NBase.NObject.IHandler
    {
        public UserSearch()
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
            control.UserListSet.UserListPopup.Open(NGameObject.NControl.NUserList.UserListPopup.EPopupType.UserSearch, string.Empty);
        }
    }
}
