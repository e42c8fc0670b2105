/*
 * Switches the user list to the tab whose button was released.
 */
using NBase.NObject;
using NGameObject.NControl.NUserList;
using UIBase.NComponent;
using NGameProcess.NField.NFunction;
namespace NGameProcess.NField.NHandler.NControl.NUserList
{
	public class ChangeTab : IHandler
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
			// The pressed tab arrives as the integer key stored in the shared UI Temp slot. It is
			// cast to UserListSet.ETab and passed to the user-list function that changes tabs.
			UserListSet.ETab tab = (UserListSet.ETab)UIBase.NComponent.Static.Instance.Temp.Key;
			NGameObject.NControl.UserList control = NGameObject.NObject.Static.Instance.Field.UserList.Control;
            NGameProcess.NField.NFunction.NUserList.UserList.ChangeTab(tab);
		}
	}
}
