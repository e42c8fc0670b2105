/*
 * Selects the released user list row. The row is read from the shared UI Temp key and handed to
 * UserList.SelectItem; a key of another type arrives there as null.
 */
using NBase.NObject;
using NGameObject.NControl.NUserList;
using NGameProcess.NField.NFunction.NUserList;
using UIBase.NComponent;
namespace NGameProcess.NField.NHandler.NControl.NUserList.NUserListItemSet
{
	public class Select : IHandler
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
			NGameObject.NControl.NUserList.UserListItemSet key = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NControl.NUserList.UserListItemSet;
            NGameProcess.NField.NFunction.NUserList.UserList.SelectItem(key);
		}
	}
}
