/*
 * Starts a whisper to a character picked in the ranking popup. It closes the ranking popup,
 * switches the chat to the whisper tab addressed to that character, updates the header text, icon
 * and input box, registers the target and then closes the dojo view.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NThemaDungeon.NMulungDojo;
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NRankingPopup
{
	public class DirectPCChat : NBase.NObject.IHandler
	{
		public DirectPCChat()
		{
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
			// The control is disabled before the popup resource is unloaded.
			NGameObject.NControl.RankingPopup control = NGameObject.NObject.Static.Instance.Field.RankingPopup.Control;
			if (control.IsEnabled())
			{
				control.Disable();
			}
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Loader<NGameObject.NObject.NField.NControl.RankingPopup>.Unload(field.RankingPopup);
			field.RankingPopup = null;
			// Without a chat object the handler ends here; the ranking popup is already closed and
			// the dojo close is skipped.
			if (NGameObject.NObject.Static.Instance.Field.Chat == null)
			{
				return;
			}
			// The picked row is read from the shared UI temp key and must be a Total.
			NGameObject.NControl.NRankingPopup.Total total = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NControl.NRankingPopup.Total;
			field.Chat.Control.QuickChat.SetDisable();
			// Disabling and then enabling the chat control resets it before the whisper setup
			// starts.
			field.Chat.Control.Disable();
			field.Chat.Control.Enable(true);
			field.Chat.Control.SetEnable();
			NGameObject.NControl.NChat.Type type = NGameObject.NControl.NChat.Type.Whisper;
			field.Chat.Control.Tab.Change((int)type);
			field.Chat.Control.TapType = type;
			field.Chat.Control.InputBoxDefaultMessage();
			NGameProcess.NField.NFunction.NChat.Chat.Reflash();
			// The whisper flag, target name and character number are set together; the header text
			// and the target registration below read them.
			field.Chat.Control.selectWhisper = true;
			field.Chat.Control.selectWhisperName = total.CharName;
			field.Chat.Control.recvCharNo = total.CharNo;
			field.Chat.ChatValue = string.Empty;
			string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance
				.GetMessage("UI_Chat_TabIcon_Whisper");
			// The header comes from formatting the language message with the target name.
			string text = string.Format(message, field.Chat.Control.selectWhisperName);
			field.Chat.Control.TextTabDefault.SetText(text, false);
			field.Chat.Control.TextTabDefault.SetColor(
					(Color32)NGameObject.NControl.NChat.ChatListItem.FONT_ACTIVE_TAB);
			string mainIconName = NGameProcess.NField.NFunction.NChat.NMessage.Common.GetTypeIconName(NGameObject.NControl.NChat.Type.Whisper);
			field.Chat.Control.TabIcon.SetSprite(mainIconName, false);
			field.Chat.Control.InputBoxDefaultMessagePositionSetting();
			// The input box collider is turned on again so the box can be pressed.
			field.Chat.Control.BtnInputBox.GetComponent<Collider>().enabled = true;
			NGameProcess.NField.NFunction.NChat.Chat.NewChatActive(false, NGameObject.NControl.NChat.Type.All);
			NGameProcess.NField.NFunction.NChat.Chat.AddSendWhisperUser(
					field.Chat.Control.recvCharNo, field.Chat.Control.selectWhisperName);
			MulungDojo.Close();
		}
	}
}
