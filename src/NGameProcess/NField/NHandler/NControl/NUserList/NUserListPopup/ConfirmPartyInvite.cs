/*
 * Passes the selected character's number and name to UserList.PartyInviteSend on release, then
 * closes all user list popups. Unlike the friend invite, the name is passed too.
 */
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NUserList;
namespace NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup
{
	public class ConfirmPartyInvite : IHandler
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
            NGameProcess.NField.NFunction.NUserList.UserList.PartyInviteSend(control.UserListSet.SelectUserData.CharNo, control.UserListSet.SelectUserData.CharName);
			control.UserListSet.UserListPopup.AllClose();
		}
	}
}
