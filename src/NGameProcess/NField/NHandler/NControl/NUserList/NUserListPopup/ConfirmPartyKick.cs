/*
 * Sends a party kick request for the selected character and closes all user list popups.
 */
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NObject;
using Logic.NPerform.NGame.NParty;
namespace NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup
{
	public class ConfirmPartyKick : IHandler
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
			CQ_Kick.Send(control.UserListSet.SelectUserData.CharNo);
			control.UserListSet.UserListPopup.AllClose();
		}
	}
}
