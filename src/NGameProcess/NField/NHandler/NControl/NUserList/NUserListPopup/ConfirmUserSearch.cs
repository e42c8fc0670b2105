/*
 * Closes the keyboard and sends a nickname search for the text typed in the user search popup.
 */
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NControl.NUserList.NPopup;
using NGameObject.NObject;
using Logic.NPerform.NGame.NUser;
using NGameProcess.NStatic;
using System;
using Keyboard = NGameProcess.NStatic.Keyboard;
namespace NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup
{
	public class ConfirmUserSearch : IHandler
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
			Keyboard.Close();
			NGameObject.NControl.UserList control = NGameObject.NObject.Static.Instance.Field.UserList.Control;
			NGameObject.NControl.NUserList.NPopup.UserSearch userSearch = control.UserListSet.UserListPopup.UserSearch;
			// An empty nickname returns without sending and leaves the popup's state as it is; the
			// keyboard is already closed by then.
			if (userSearch.NickNameValue.Equals(string.Empty))
			{
				return;
			}
			QA_NickNameSearch.Send(userSearch.NickNameValue);
			// After sending, the stored value, the shown text and the length flag are all reset,
			// so the next search starts blank.
			userSearch.NickNameValue = string.Empty;
			userSearch.TextNickName.SetText(string.Empty, false);
			userSearch.MaxMessageLengthFlag = false;
		}
	}
}
