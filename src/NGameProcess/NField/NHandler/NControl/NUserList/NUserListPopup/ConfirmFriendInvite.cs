/*
 * On release, hands the selected character's number to UserList.FriendInviteSend, then closes all
 * user list popups. SelectUserData is read before the popups close.
 */
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NControl.NUserList;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NUserList;
namespace NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup
{
	public class ConfirmFriendInvite : IHandler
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
            NGameProcess.NField.NFunction.NUserList.UserList.FriendInviteSend(control.UserListSet.SelectUserData.CharNo);
			control.UserListSet.UserListPopup.AllClose();
		}
	}
}
