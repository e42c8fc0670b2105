/*
 * Handles the release of the party kick button. With no row selected, it shows the
 * "UserList_ItemNotSelected" text as a notice and as a chat system line. Otherwise it opens the
 * party kick confirmation, which carries the selected character's name.
 */
using NBase.NObject;
using NGameObject.NControl.NUserList;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NChat;
using NGameProcess.NField.NFunction.NUI;
namespace NGameProcess.NField.NHandler.NControl.NUserList
{
	public class Kick : IHandler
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
			// ConfirmPartyKick later sends the kick for SelectUserData, so a row must be picked
			// first.
			if (!control.UserListSet.Selected)
			{
				ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight systemMessage = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("UserList_ItemNotSelected");
				ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("UserList_ItemNotSelected");
				SystemMessage.Notify(language.Msg.Value, systemMessage.MessageType.Flyweight);
				Chat.AddSystem(language.Msg.Value);
			}
			else
			{
				control.UserListSet.UserListPopup.Open(UserListPopup.EPopupType.PartyKick, control.UserListSet.SelectUserData.CharName);
			}
		}
	}
}
