/*
 * Sends a party leader change request naming the user list's selected character, then closes all
 * user list popups.
 */
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NObject;
using Logic.NPerform.NGame.NParty;
namespace NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup
{
	public class ConfirmPartyChangeLeader : IHandler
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
			CQ_ChangeLeader.Send(control.UserListSet.SelectUserData.CharNo);
            control.UserListSet.UserListPopup.AllClose();
		}
	}
}
