/*
 * Opens the friend follow help panel held by the user list popup when its button is released.
 */
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NObject;
namespace NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup
{
	public class FriendFollowHelp : IHandler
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
			control.UserListSet.UserListPopup.FriendFollowHelp.Open();
		}
	}
}
