/*
 * Sends a friend delete request for the user list's selected character when the confirm button is
 * released, then closes all user list popups.
 */
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NObject;
using Logic.NPerform.NGame.NUser;
namespace NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup
{
	public class ConfirmFriendDelete : IHandler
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
			QA_FriendDelete.Send(control.UserListSet.SelectUserData.CharNo);
			control.UserListSet.UserListPopup.AllClose();
		}
	}
}
