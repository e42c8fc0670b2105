namespace NGameProcess.NField.NHandler.NControl.NSelectUser
{
	/// <summary>
	/// 귓속말
	/// </summary>
	public class Whisper : global::NBase.NObject.IHandler
	{
		/// <summary>
		/// The target is fixed when the handler is created, not read from the popup on tap.
		/// </summary>
		private ulong charNo;
		private string charName;

		public Whisper(ulong charNo, string charName)
		{
			this.charNo = charNo;
			this.charName = charName;
		}

		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		/// <summary>
		/// Closes the user popup and opens the chat panel on the whisper tab, addressed to the
		/// selected player.
		/// </summary>
		public void OnUp()
		{
			new Close().OnUp();

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.Chat == null)
				return;

			// Disable then Enable cycles the chat control so it reopens from a fresh state.
			field.Chat.Control.QuickChat.SetDisable();
			field.Chat.Control.Disable();
			field.Chat.Control.Enable(true);
			field.Chat.Control.SetEnable();

			NGameObject.NControl.NChat.Type type = NGameObject.NControl.NChat.Type.Whisper;
			field.Chat.Control.Tab.Change((int)type);
			field.Chat.Control.TapType = type;
			field.Chat.Control.InputBoxDefaultMessage();
			NGameProcess.NField.NFunction.NChat.Chat.Reflash();

			field.Chat.Control.selectWhisper = true;
			field.Chat.Control.selectWhisperName = charName;
			field.Chat.Control.recvCharNo = charNo;
			field.Chat.ChatValue = string.Empty;

			// The tab label format takes {0} as the whisper target's name.
			string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UI_Chat_TabIcon_Whisper");
			field.Chat.Control.TextTabDefault.SetText(string.Format(message, charName), false);
			field.Chat.Control.TextTabDefault.SetColor(NGameObject.NControl.NChat.ChatListItem.FONT_ACTIVE_TAB);
			field.Chat.Control.TabIcon.SetSprite(NGameProcess.NField.NFunction.NChat.NMessage.Common.GetTypeIconName(type), false);
			field.Chat.Control.InputBoxDefaultMessagePositionSetting();
			field.Chat.Control.BtnInputBox.GetComponent<UnityEngine.Collider>().enabled = true;

			NGameProcess.NField.NFunction.NChat.Chat.NewChatActive(false, NGameObject.NControl.NChat.Type.All);
			NGameProcess.NField.NFunction.NChat.Chat.AddSendWhisperUser(charNo, charName);
		}
	}
}
