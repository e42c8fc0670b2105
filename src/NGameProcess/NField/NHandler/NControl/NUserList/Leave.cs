/*
 * Opens the party leave confirmation on release. Unlike kick or leader change, it needs no
 * selected row, so an empty name is passed.
 */
using NBase.NObject;
using NGameObject.NControl.NUserList;
namespace NGameProcess.NField.NHandler.NControl.NUserList
{
	public class Leave : IHandler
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
			control.UserListSet.UserListPopup.Open(UserListPopup.EPopupType.PartyLeave, string.Empty);
		}
	}
}
