/*
 * Closes one user list popup, fixed per instance, after closing the on-screen keyboard.
 */
using NBase.NObject;
using NGameObject.NControl.NUserList;
using NGameObject.NObject;
using NGameProcess.NStatic;
using Keyboard = NGameProcess.NStatic.Keyboard;
namespace NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup
{
	public class Cancel : IHandler
	{
		/// <summary>
		/// This is set once by the constructor, so each popup gets its own Cancel instance naming
		/// the popup type it closes.
		/// </summary>
		private UserListPopup.EPopupType popupType;
		public Cancel(UserListPopup.EPopupType popupType)
		{
			this.popupType = popupType;
		}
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
			Keyboard.Close();
			NGameObject.NControl.UserList control = NGameObject.NObject.Static.Instance.Field.UserList.Control;
			control.UserListSet.UserListPopup.Close(this.popupType);
		}
	}
}
