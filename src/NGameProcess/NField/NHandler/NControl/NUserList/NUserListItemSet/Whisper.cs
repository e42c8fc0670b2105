/*
 * Starts a whisper to the character in a released user list row. First the user list is disabled
 * if it is enabled, then cleaned and unloaded, and its field reference is cleared. Then, only if a
 * chat window exists, the chat control is switched to the whisper tab. Its tab text and icon are
 * set for the chosen character, and that character is registered as a whisper recipient.
 */
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NControl.NChat;
using NGameObject.NControl.NUserList;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NChat;
using NGameProcess.NField.NFunction.NResource.NUI;
using ClientLogic.Table.NFlyweight.NLanguage;
using UIBase.NComponent;
using UnityEngine;
using System;
namespace NGameProcess.NField.NHandler.NControl.NUserList.NUserListItemSet
{
	public class Whisper : IHandler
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
			// Disable is called only on an enabled control; Clean and unloading run either way.
			if (control.IsEnabled())
			{
				control.Disable();
			}
			control.UserListSet.Clean();
			Field field = NGameObject.NObject.Static.Instance.Field;
			Loader<global::NGameObject.NObject.NField.NControl.UserList>.Unload(field.UserList);
			field.UserList = null;
			// Without a chat window, the list is still closed, but no whisper is set up.
			if (NGameObject.NObject.Static.Instance.Field.Chat == null)
			{
				return;
			}
			NGameObject.NControl.NUserList.UserListItemSet userListItemSet = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NControl.NUserList.UserListItemSet;
			NGameObject.NControl.Chat control2 = field.Chat.Control;
			// Quick chat is turned off, and the chat control is cycled off and back on with
			// Enable(true) and SetEnable before its tab, type and default input message are set.
			field.Chat.Control.QuickChat.SetDisable();
			field.Chat.Control.Disable();
			field.Chat.Control.Enable(true);
			field.Chat.Control.SetEnable();
			NGameObject.NControl.NChat.Type type = NGameObject.NControl.NChat.Type.Whisper;
			field.Chat.Control.Tab.Change((int)type);
			field.Chat.Control.TapType = type;
			field.Chat.Control.InputBoxDefaultMessage();
			NGameProcess.NField.NFunction.NChat.Chat.Reflash();
			// These three fields hold the whisper target. The name is used again below for the tab
			// text and the recipient list, and ChatValue is emptied so no earlier input is kept.
			field.Chat.Control.selectWhisper = true;
			field.Chat.Control.selectWhisperName = userListItemSet.SelectUserData.CharName;
			field.Chat.Control.recvCharNo = userListItemSet.SelectUserData.CharNo;
			field.Chat.ChatValue = string.Empty;
			string message = Language.Static.Instance.GetMessage("UI_Chat_TabIcon_Whisper");
			// The "UI_Chat_TabIcon_Whisper" template takes the target name at index 0.
			string text = string.Format(message, field.Chat.Control.selectWhisperName);
			field.Chat.Control.TextTabDefault.SetText(text, false);
			field.Chat.Control.TextTabDefault.SetColor(ChatListItem.FONT_ACTIVE_TAB);
			string typeIconName = NGameProcess.NField.NFunction.NChat.NMessage.Common.GetTypeIconName(NGameObject.NControl.NChat.Type.Whisper);
			field.Chat.Control.TabIcon.SetSprite(typeIconName, false);
			field.Chat.Control.InputBoxDefaultMessagePositionSetting();
			field.Chat.Control.BtnInputBox.GetComponent<Collider>().enabled = true;
			NGameProcess.NField.NFunction.NChat.Chat.NewChatActive(false, NGameObject.NControl.NChat.Type.All);
			NGameProcess.NField.NFunction.NChat.Chat.AddSendWhisperUser(field.Chat.Control.recvCharNo, field.Chat.Control.selectWhisperName);
		}
	}
}
