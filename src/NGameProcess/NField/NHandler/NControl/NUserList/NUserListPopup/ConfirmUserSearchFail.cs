/*
 * Closes the user search failure popup when its confirm button is released; only that popup type
 * is passed to Close.
 */
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NObject;
using NGameObject.NControl.NUserList;
namespace NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup
{
	public class ConfirmUserSearchFail : IHandler
	{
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
			control.UserListSet.UserListPopup.Close(UserListPopup.EPopupType.UserSearchFail);
		}
	}
}
