using ChatData = NGameObject.NControl.NChat.ChatDataTree.ChatData;
using ChatListItem = NGameObject.NControl.NChat.ChatListItem;
using Type = NGameObject.NControl.NChat.Type;
using Handler = NGameProcess.NField.NHandler.NControl.NChat;

namespace NGameProcess.NField.NFunction.NChat
{
	/// <summary>
	/// The field chat: messages are kept in the chat control's data tree (oldest dropped past the
	/// list capacity) and the list shows those of the selected tab. Field.Chat holds the control.
	/// </summary>
	public static class Chat
	{
		/// <summary>
		/// The chat window has loaded with the field: its buttons, tabs and macro bar, the
		/// nickname search's and the quick chat's take their handlers.
		/// </summary>
		public static void LoadComplete(NGameObject.NObject.NField.NControl.Chat objectControl)
		{
			NGameObject.NControl.Chat control = objectControl.Control;
			control.BtnClose.Handler = new Handler.Close();
			control.BtnClear.Handler = new Handler.Clear();
			control.BtnChannel.Handler = new Handler.Channel();
			control.BtnNewMessage.Handler = new Handler.NewMessage();
			control.BtnMacro.Handler = new Handler.Macro();
			control.BtnInputBox.Handler = new Handler.InputBox();
			control.BtnFindUser.Handler = new Handler.FindUser();
			control.Tab.SetHandler(new Handler.Tab());

			control.Macro1.ButtonMessage.Handler = new Handler.Macro1();
			control.Macro2.ButtonMessage.Handler = new Handler.Macro2();
			control.Macro3.ButtonMessage.Handler = new Handler.Macro3();
			control.Macro4.ButtonMessage.Handler = new Handler.Macro4();
			control.Macro5.ButtonMessage.Handler = new Handler.Macro5();
			control.Macro1.ButtonIndex.Handler = new Handler.MacroIndex1();
			control.Macro2.ButtonIndex.Handler = new Handler.MacroIndex2();
			control.Macro3.ButtonIndex.Handler = new Handler.MacroIndex3();
			control.Macro4.ButtonIndex.Handler = new Handler.MacroIndex4();
			control.Macro5.ButtonIndex.Handler = new Handler.MacroIndex5();

			control.UserSearch.BtnInputBox.Handler = new Handler.NChatPopup.UserSearchInputBox();
			control.UserSearch.BtnConfirm.Handler = new Handler.NChatPopup.ConfirmUserSearch();
			control.UserSearch.BtnCancel.Handler = new Handler.NChatPopup.Cancel(control.UserSearch.gameObject);
			control.UserSearchFail.BtnConfirm.Handler = new Handler.NChatPopup.Cancel(control.UserSearchFail.gameObject);
			var success = control.UserSearchSuccess;
			success.BtnClose.Handler = new Handler.NChatPopup.UserSearchSuccessClose();
			success.BtnUserInfo.Handler = new Handler.NChatPopup.UserSearchSuccessUserInfo();
			success.BtnInvitePartyEnable.Handler = new Handler.NChatPopup.UserSearchSuccessInviteParty();
			success.BtnInvitePartyDisable.Handler = new Handler.NChatPopup.UserSearchSuccessInvitePartyDisable();
			success.BtnInviteFriendEnable.Handler = new Handler.NChatPopup.UserSearchSuccessInviteFriend();
			success.BtnInviteFriendDisable.Handler = new Handler.NChatPopup.UserSearchSuccessInviteFriendDisable();
			success.BtnInviteGuildEnable.Handler = new Handler.NChatPopup.UserSearchSuccessInviteGuild();
			success.BtnInviteGuildDisable.Handler = new Handler.NChatPopup.UserSearchSuccessInviteGuildDisable();
			success.BtnSelWhisperEnable.Handler = new Handler.NChatPopup.UserSearchSuccessSelWhisper();
			success.BtnSelWhisperDisable.Handler = new Handler.NChatPopup.UserSearchSuccessSelWhisperDisable();

			// The quick chat's accept and refuse act on the invitation it shows (SelectChatData).
			NGameObject.NControl.NChat.QuickChat quickChat = control.QuickChat;
			quickChat.BtnClose.Handler = new Handler.QuickChatClose();
			quickChat.BtnPrev.Handler = new Handler.QuickChatPrev();
			quickChat.BtnNext.Handler = new Handler.QuickChatNext();
			quickChat.BtnAccept.Handler = new Handler.Accept();
			quickChat.BtnRefuse.Handler = new Handler.Refuse();
		}

		private static NGameObject.NControl.Chat GetControl()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.Chat)
				return null;
			return field.Chat.Control;
		}

		/// <summary>
		/// Keeps the message and shows it when its tab is the one open.
		/// </summary>
		public static void Add(ChatData chatData)
		{
			NGameObject.NControl.Chat control = GetControl();
			if (null == control)
				return;

			control.ChatDataTree.Add(chatData, control.listCapacity);
			if (IsShown(control.TapType, chatData.Type))
				Reflash();
			// What is said comes in at the bottom of the main interface's chat panel.
			switch (chatData.Type)
			{
				case Type.General:
				case Type.Whisper:
				case Type.Party:
				case Type.Guild:
					NUI.NMainInterface.ChattingPanel.AddMessage(chatData.Name + " : " + chatData.Msg, NMessage.Common.Color(chatData.Type));
					break;
			}
		}

		public static void AddSystem(string msg)
		{
			ChatData chatData = new ChatData();
			chatData.Type = Type.System;
			chatData.Msg = msg;
			Add(chatData);
		}

		/// <summary>
		/// An invitation to a thema dungeon, answered from the chat.
		/// </summary>
		public static void AddThemaDungeonInvite(ulong charNo, string charName, NGameObject.NControl.NChat.ThemaDungeonType dungeonType, string dungeonName, int dungeonIndex, int modeIndex, long dungeonNo, ushort infraIndex)
		{
			ChatData chatData = new ChatData();
			chatData.Type = Type.ThemaDungeonInvite;
			chatData.ThemaDungeonType = dungeonType;
			chatData.CharNo = charNo;
			chatData.Name = charName;
			chatData.Msg = dungeonName;
			chatData.ThemaDungeonInvite.DungeonIndex = dungeonIndex;
			chatData.ThemaDungeonInvite.ModeIndex = modeIndex;
			chatData.ThemaDungeonInvite.DungeonNo = dungeonNo;
			chatData.ThemaDungeonInvite.InfraIndex = infraIndex;
			Add(chatData);
		}

		public static void ThemaDungeonInviteRemove(long dungeonNo)
		{
			Remove(data => Type.ThemaDungeonInvite == data.Type && dungeonNo == data.ThemaDungeonInvite.DungeonNo);
		}

		/// <summary>
		/// An invitation to an elite dungeon room, answered from the chat.
		/// </summary>
		public static void AddEliteInvite(ulong charNo, string charName, string eliteName, int eliteIndex, ushort infraIndex, uint worldHandle, uint worldFrame)
		{
			ChatData chatData = new ChatData();
			chatData.Type = Type.EliteInvite;
			chatData.CharNo = charNo;
			chatData.Name = charName;
			chatData.Msg = eliteName;
			chatData.EliteInvite.EliteIndex = eliteIndex;
			chatData.EliteInvite.InfraIndex = infraIndex;
			chatData.EliteInvite.WorldHandle = worldHandle;
			chatData.EliteInvite.WorldFrame = worldFrame;
			Add(chatData);
			// The chat's quick chat pops it up with its accept and refuse buttons.
			NGameObject.NControl.Chat control = GetControl();
			if (null != control)
				control.QuickChat.SetEnable(chatData);
		}

		public static void EliteInviteRemove(uint worldHandle)
		{
			Remove(data => Type.EliteInvite == data.Type && worldHandle == data.EliteInvite.WorldHandle);
		}

		/// <summary>
		/// An invitation to the guild, answered from the chat.
		/// </summary>
		public static void AddGuildInvite(ulong guildNo, string guildName, int guildMaxCount, ulong requesterCharNo, string requesterCharName)
		{
			ChatData chatData = new ChatData();
			chatData.Type = Type.GuildInvite;
			chatData.CharNo = requesterCharNo;
			chatData.Name = requesterCharName;
			chatData.Msg = guildName;
			chatData.FormatType = NGameObject.NControl.NChat.FormatType.Join;
			chatData.GuildInvite.GuildNo = guildNo;
			chatData.GuildInvite.GuildMaxCount = guildMaxCount;
			Add(chatData);
			// The quick chat pops it up with its accept and refuse buttons.
			NGameObject.NControl.Chat control = GetControl();
			if (null != control)
				control.QuickChat.SetEnable(chatData);
		}

		public static void GuildInviteRemove(ulong guildNo)
		{
			Remove(data => Type.GuildInvite == data.Type && guildNo == data.GuildInvite.GuildNo);
		}

		/// <summary>
		/// Drops one kept message, once it has been answered.
		/// </summary>
		public static void Remove(uint key)
		{
			Remove(data => key == data.Key);
		}

		/// <summary>
		/// Drops the messages of the open tab.
		/// </summary>
		public static void Clear()
		{
			NGameObject.NControl.Chat control = GetControl();
			if (null == control)
				return;

			Type tab = control.TapType;
			Remove(data => IsShown(tab, data.Type));
		}

		private static void Remove(System.Predicate<ChatData> match)
		{
			NGameObject.NControl.Chat control = GetControl();
			if (null == control)
				return;

			var keys = new System.Collections.Generic.List<uint>();
			foreach (ChatData data in control.ChatDataTree.DataDictionary.Values)
			{
				if (match(data))
					keys.Add(data.Key);
			}
			foreach (uint key in keys)
				control.ChatDataTree.Remove(key);
			if (0 < keys.Count)
				Reflash();
		}

		// The All tab shows everything; another tab its own type.
		private static bool IsShown(Type tab, Type type)
		{
			return Type.All == tab || tab == type;
		}

		/// <summary>
		/// Builds the list again from the kept messages of the open tab: the player's own,
		/// others', and notices each in their row.
		/// </summary>
		public static void Reflash()
		{
			NGameObject.NControl.Chat control = GetControl();
			if (null == control)
				return;

			RegistStrategy(control);
			control.ListClear();
			ulong myCharNo = Logic.Static.Entity.User.Property.Player.CharNo;
			foreach (ChatData data in control.ChatDataTree.DataDictionary.Values)
			{
				if (false == IsShown(control.TapType, data.Type))
					continue;

				ChatListItem.EType rowType = ChatListItem.EType.OthersMessage;
				if (Type.System == data.Type)
					rowType = ChatListItem.EType.SystemMessage;
				else if (0 != data.CharNo && myCharNo == data.CharNo)
					rowType = ChatListItem.EType.MyMessage;

				var listItem = control.ChatList.Add(new UIBase.NComponent.NList.ListItem(), false) as ChatListItem;
				listItem.SetType(rowType);
				control.GetStrategy(rowType).Build(listItem, data);
			}
			control.ChatList.Sort();
		}

		private static void RegistStrategy(NGameObject.NControl.Chat control)
		{
			if (0 != control.StrategyTree.Count)
				return;
			control.StrategyTree.Add(ChatListItem.EType.MyMessage, new NMessage.MyMessage());
			control.StrategyTree.Add(ChatListItem.EType.OthersMessage, new NMessage.OthersMessage());
			control.StrategyTree.Add(ChatListItem.EType.SystemMessage, new NMessage.SystemMessage());
		}

		/// <summary>
		/// The menu's chat button marks messages not read yet.
		/// </summary>
		public static void NewChatActive(bool isNew, Type type = Type.All)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.MainInterface || null == field.MainInterface.Control)
				return;

			var menu = field.MainInterface.Control.MenuContainer;
			menu.NewChatActive(isNew, type);
			menu.ChatMenu.NewIcon.SetActive(isNew);
		}

		/// <summary>
		/// Opens the chat to whisper to the user.
		/// </summary>
		public static void AddSendWhisperUser(ulong charNo, string charName)
		{
			NGameObject.NControl.Chat control = GetControl();
			if (null == control)
				return;

			control.selectWhisper = true;
			control.selectWhisperName = charName;
			control.recvCharNo = charNo;
			control.TapType = Type.Whisper;
			control.SetEnable();
			control.ShowWhisper(true);
			control.InputBoxDefaultMessage();
			Reflash();
		}

		/// <summary>
		/// Invites the user found by the search to the player's party.
		/// </summary>
		public static void PartyInviteSend(ulong charNo, string charName)
		{
			Logic.NPerform.NGame.NParty.CQ_Invite.Send(charNo, charName);
		}

		public static void FriendInviteSend(ulong charNo)
		{
			Logic.NPerform.NGame.NUser.QA_FriendRequest.Send(charNo);
		}

		public static void GuildInviteSend(ulong charNo)
		{
			Logic.NPerform.NGame.NGuild.QA_RequestInvite.Send(charNo);
		}

		/// <summary>
		/// Opens the nickname search.
		/// </summary>
		public static void OpenFindUser()
		{
			NGameObject.NControl.Chat control = GetControl();
			if (null == control)
				return;

			control.UserSearch.Open();
		}

		/// <summary>
		/// Opens the keyboard for the chat message, unless the account is under a chat ban.
		/// </summary>
		public static void ShowInputBox()
		{
			Logic.NFeature.NProperty.TimeRecordAccount.Stock chatBan = Logic.Static.Entity.Account.TimeRecord.ChatBan;
			if (chatBan.dateTime > Swift.Infra.Clock.Static.ServerTime.LocalTime())
			{
				NUI.SystemMessage.Notify("ChatBan_Default");
				return;
			}

			NGameProcess.NStatic.Keyboard.Open(CallbackInput, NGameObject.NObject.Static.Instance.Field.Chat.ChatValue, true);
		}

		/// <summary>
		/// Keyboard callback: the text is kept as the message to send; text over the limit is
		/// dropped with one notice.
		/// </summary>
		public static void CallbackInput(string text, bool isInputEnd)
		{
			NGameObject.NControl.Chat control = GetControl();
			if (null == control)
				return;

			if (control.MaxMessageLength < text.Length)
			{
				if (false == control.MaxMessageLengthFlag)
				{
					control.MaxMessageLengthFlag = true;
					NUI.SystemMessage.Notify("Chat_MaxMessageLength_Over");
				}
				return;
			}

			control.MaxMessageLengthFlag = false;
			NGameObject.NObject.Static.Instance.Field.Chat.ChatValue = text;
			control.TextInputDefault.gameObject.SetActive(0 == text.Length);
			control.SetMessage(text);
			if (isInputEnd)
				Send();
		}

		/// <summary>
		/// Sends the message typed to the open tab's hearers: the channel, the party, the guild or
		/// the user whispered to. Nothing typed sends nothing; while the flood penalty lasts the
		/// message is refused as under a chat ban.
		/// </summary>
		public static void Send()
		{
			NGameObject.NControl.Chat control = GetControl();
			if (null == control)
				return;

			NGameObject.NObject.NField.NControl.Chat chat = NGameObject.NObject.Static.Instance.Field.Chat;
			string text = chat.ChatValue;
			if (string.IsNullOrEmpty(text))
				return;
			if (Type.Whisper == control.TapType && false == control.selectWhisper)
				return;
			if (false == control.SendMessageCheck())
			{
				NUI.SystemMessage.Notify("ChatBan_Default");
				return;
			}

			switch (control.TapType)
			{
				case Type.Party:
					Logic.NPerform.NGame.NUser.QA_ChatParty.Send(text);
					break;
				case Type.Guild:
					Logic.NPerform.NGame.NUser.QA_ChatGuild.Send(text);
					break;
				case Type.Whisper:
					Logic.NPerform.NGame.NUser.QA_ChatWhisper.Send(control.recvCharNo, text);
					break;
				default:
					Logic.NPerform.NGame.NUser.QA_ChatAll.Send(text);
					break;
			}
			chat.ChatValue = string.Empty;
			control.InputBoxDefaultMessage();
		}

		/// <summary>
		/// The chat window's tab: its messages are listed and the input box takes its kind of
		/// message (a whisper waits for its user to be chosen).
		/// </summary>
		public static void ChangeTab(Type type)
		{
			NGameObject.NControl.Chat control = GetControl();
			if (null == control)
				return;

			control.TapType = type;
			control.Tab.Change((int)type);
			control.selectWhisper = false;
			control.ShowWhisper(Type.Whisper == type);
			NGameObject.NObject.Static.Instance.Field.Chat.ChatValue = string.Empty;
			control.InputBoxDefaultMessage();
			Reflash();
		}

		/// <summary>
		/// Shows or hides the macro bar; the message text moves with it.
		/// </summary>
		public static void OpenMacro()
		{
			NGameObject.NControl.Chat control = GetControl();
			if (null == control)
				return;

			control.Macro.SetActive(false == control.Macro.activeSelf);
			control.InputBoxDefaultMessagePositionSetting();
		}

		private static NGameObject.NControl.NChat.Macro GetMacro(NGameObject.NControl.Chat control, int index)
		{
			switch (index)
			{
				case 0: return control.Macro1;
				case 1: return control.Macro2;
				case 2: return control.Macro3;
				case 3: return control.Macro4;
				default: return control.Macro5;
			}
		}

		/// <summary>
		/// The macro's message becomes the message to send.
		/// </summary>
		public static void SelectMacroMessage(int index)
		{
			NGameObject.NControl.Chat control = GetControl();
			if (null == control)
				return;

			control.SelectedMacro = GetMacro(control, index);
			CallbackInput(control.SelectedMacro.Message.Label.text, true);
		}

		/// <summary>
		/// The message typed so far is kept in the macro slot of the index; with none, the
		/// keyboard opens for the slot's message.
		/// </summary>
		public static void SelectMacroIndex(int index)
		{
			NGameObject.NControl.Chat control = GetControl();
			if (null == control)
				return;

			control.SelectedMacroIndex = GetMacro(control, index);
			string text = NGameObject.NObject.Static.Instance.Field.Chat.ChatValue;
			if (false == string.IsNullOrEmpty(text))
				control.SelectedMacroIndex.Message.SetText(text);
			else
				NGameProcess.NStatic.Keyboard.Open(CallbackMacroInput, control.SelectedMacroIndex.Message.Label.text, true);
		}

		/// <summary>
		/// Keyboard callback of a macro slot: the text typed becomes its message, unless over the
		/// message limit.
		/// </summary>
		private static void CallbackMacroInput(string text, bool isInputEnd)
		{
			NGameObject.NControl.Chat control = GetControl();
			if (null == control || false == isInputEnd)
				return;

			if (control.MaxMessageLength < text.Length)
			{
				NUI.SystemMessage.Notify("Chat_MaxMessageLength_Over");
				return;
			}
			control.SelectedMacroIndex.Message.SetText(text);
		}

		/// <summary>
		/// The message box follows the list: the newest message comes into view.
		/// </summary>
		public static void UpdatePosition()
		{
			NGameObject.NControl.Chat control = GetControl();
			if (null == control)
				return;

			control.ChatList.Sort();
			control.ChatList.ResetPosition();
		}

		public static void Close()
		{
			NGameObject.NControl.Chat control = GetControl();
			if (null == control)
				return;

			control.selectWhisper = false;
			control.ShowWhisper(false);
			control.SetDisable();
			control.OnDisable();
		}

		/// <summary>
		/// The agent says the message in a balloon for showTime seconds.
		/// </summary>
		public static void ShowBubble(NGameObject.NObject.NField.Agent agent, string message, float showTime)
		{
			ChatBalloon.Load(agent, message, showTime);
		}
	}
}
