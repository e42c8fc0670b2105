/*
 * Requests a mini profile view of the character in a released user list row, then tears down the
 * user list window.
 */
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NControl.NUserList;
using Logic.NPerform.NGame.NUser;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using UIBase.NComponent;
namespace NGameProcess.NField.NHandler.NControl.NUserList.NUserListItemSet
{
	public class OnlineUserInfo : IHandler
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
			NGameObject.NControl.NUserList.UserListItemSet userListItemSet = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NControl.NUserList.UserListItemSet;
			ulong charNo = global::Logic.Static.Entity.User.Property.Player.CharNo;
			// Clicking the player's own row does nothing: no request is sent and the list stays
			// open.
			if (userListItemSet.SelectUserData.CharNo == charNo)
			{
				return;
			}
			// The request goes out first. The teardown afterwards follows the same close, unload
			// and null steps as the Close handler.
			QA_UserMiniView.Send(userListItemSet.SelectUserData.CharNo);
			Field field = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.UserList control = field.UserList.Control;
			control.Close();
			Loader<global::NGameObject.NObject.NField.NControl.UserList>.Unload(field.UserList);
			field.UserList = null;
		}
	}
}
