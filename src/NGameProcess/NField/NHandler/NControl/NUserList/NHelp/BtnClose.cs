/*
 * Closes the help panel nested in the friend follow popup when its close button is released; only
 * the help panel's Close is called.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NControl;
using NGameObject.NControl.NUserList;
namespace NGameProcess.NField.NHandler.NControl.NUserList.NHelp
{
	public class BtnClose : IHandler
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
			control.UserListSet.UserListPopup.FriendFollow.FriendFollowHelp.Close();
		}
	}
}
