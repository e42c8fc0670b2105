/*
 * Handles the release of the user list's change-leader button; OnUp is the only event that does
 * anything. With no row selected, it looks up the "UserList_ItemNotSelected" code and shows the
 * text both as a notice and as a chat system line. Otherwise it opens the party change-leader
 * confirmation for the selected character.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction.NChat;
using NGameProcess.NField.NFunction.NUI;
namespace NGameProcess.NField.NHandler.NControl.NUserList
{
	public class ChangeLeader : IHandler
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
			if (!control.UserListSet.Selected)
			{
				ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight systemMessage = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("UserList_ItemNotSelected");
				// The message type comes from the system-message row and the text from the
				// language row, both found by the same code.
				ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("UserList_ItemNotSelected");
				SystemMessage.Notify(language.Msg.Value, systemMessage.MessageType.Flyweight);
				Chat.AddSystem(language.Msg.Value);
			}
			else
			{
				control.UserListSet.UserListPopup.Open(NGameObject.NControl.NUserList.UserListPopup.EPopupType.PartyChangeLeader, control.UserListSet.SelectUserData.CharName);
			}
		}
	}
}
