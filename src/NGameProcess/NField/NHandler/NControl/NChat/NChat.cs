/*
 * Button handlers for the field chat window and its nickname-search panels. Most handlers react
 * only to OnUp, leave the other input events empty, and pass control to the static Chat functions
 * or to the chat control's methods. Accept turns an invitation entry into the matching server
 * request, chosen by the entry's type; most types require the player's battler to be enabled. When
 * its checks pass, it removes the entry, closes the chat and moves the quick chat on. The
 * NChatPopup handlers keep the search nickname in the shared UserSearch state, limit its length
 * and send search requests. They also act on the selected search result: inviting, whispering or
 * showing user info. The Disable variants of these handlers only show the error key held in
 * UIBase's shared Temp slot.
 */
namespace NGameProcess.NField.NHandler.NControl.NChat
{
	using System.Collections.Generic;
	
	using NBase;
	using NGameObject;
	using NGameObject.NResource;
	using NGameObject.NControl.NChat;
	using Logic.NTable.NFlyweight.NThemaDungeon;

	using NGameProcess.NField.NFunction.NChat;
	using NGameProcess.NField.NFunction;
	using NGameProcess.NField.NFunction.NUI;

	using Logic;

	public class Accept : NBase.NObject.IHandler
	{
		/// <summary>
		/// Must be set through SetChatData before OnUp runs, because OnUp reads its Type and invite
		/// data without a null check.
		/// </summary>
		private NGameObject.NControl.NChat.ChatDataTree.ChatData chatData;
		
		public Accept()
		{
		}
		public void SetChatData(NGameObject.NControl.NChat.ChatDataTree.ChatData chatData)
		{
			this.chatData = chatData;
		}
		
		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		// 초대 수락을 눌렀을 시 처리
		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// For a party invite, the player's battler must be enabled first. If the invite comes
			// from a different channel, the channel-away popup opens and the quick chat is hidden.
			// That path returns early, so the chat entry is not removed. On the same channel, the
			// accept request is sent directly.
			if(this.chatData.Type == NGameObject.NControl.NChat.Type.PartyInvite)
			{
				if(!Logic.Static.Entity.User.Property.Battler.IsEnable)
				{
					SystemMessage.Notify("CannotUseAutoMove");
					return;
				}				
				

				if (Logic.Static.Entity.GameServer.ConnectedChannel.ChannelIndex != chatData.PartyInvite.channelIndex)
				{
					// The inviter's CharNo, PartyFrame and infraIndex are passed on unchanged, so
					// the popup can complete the accept after a channel move.
					NGameObject.NObject.NField.NControl.PartyChannelAwayPopup.Open(true, this.chatData.CharNo, chatData.PartyInvite.PartyFrame, chatData.PartyInvite.infraIndex, false);
					
					field.Chat.Control.QuickChat.SetDisable();
					return;
				}
				else
				{
					Logic.NPerform.NGame.NParty.CQ_Accept.Send(true, this.chatData.CharNo, chatData.PartyInvite.PartyFrame, chatData.PartyInvite.infraIndex);
				}
			}
			else if(this.chatData.Type == NGameObject.NControl.NChat.Type.FriendInvite)
			{
				// Friend and guild invites send their accept with no battler check.
				Logic.NPerform.NGame.NUser.QA_FriendAccept.Send(this.chatData.CharNo);
			}
			else if(this.chatData.Type == NGameObject.NControl.NChat.Type.GuildInvite)
			{
				Logic.NPerform.NGame.NGuild.QA_AcceptInvite.Send(this.chatData.GuildInvite.GuildNo, this.chatData.GuildInvite.GuildMaxCount);
			}
			else if(this.chatData.Type == NGameObject.NControl.NChat.Type.EliteInvite)
			{
				if(!Logic.Static.Entity.User.Property.Battler.IsEnable)
				{
					SystemMessage.Notify("CannotUseAutoMove");
					return;
				}
				
				Logic.NFeature.User	owner	= Logic.Static.Entity.User;
				// CaptureInvite decides whether this elite invite can be taken now. If it returns
				// false, a waiting notice is shown and the method returns before the entry is
				// removed.
				bool				capture	= owner.Property.Elite.CaptureInvite(chatData.EliteInvite.EliteIndex, chatData.EliteInvite.WorldHandle, chatData.EliteInvite.WorldFrame, chatData.EliteInvite.InfraIndex);
				if(!capture)
				{
					NFunction.NUI.SystemMessage.Notify("Elite_WaitAccept");
					return;
				}
				Logic.NPerform.NGame.NElite.CQ_Accept.Send(chatData.EliteInvite.InfraIndex, chatData.EliteInvite.WorldHandle, chatData.EliteInvite.WorldFrame);
			}
			else if(this.chatData.Type == NGameObject.NControl.NChat.Type.ExpeditionInvite)
			{
				if(!Logic.Static.Entity.User.Property.Battler.IsEnable)
				{
					SystemMessage.Notify("CannotUseAutoMove");
					return;
				}
				Logic.NPerform.NGame.NExpedition.QA_Accept.Send(chatData.ExpeditionInvite.InfraIndex, chatData.ExpeditionInvite.ExpeditionNo);
			}
			else if(this.chatData.Type == NGameObject.NControl.NChat.Type.ThemaDungeonInvite)
			{
				// 수락시 해당 던전을 입장할 수 있는 상태인지 검사한다.
				Logic.NFeature.User		owner	= Logic.Static.Entity.User;
				if (!owner.Property.Battler.IsEnable)
				{
					SystemMessage.Notify("CannotUseAutoMove");
					return;
				}
				
				// The same capture check as for elite invites, here keyed by dungeon index, mode
				// index, dungeon number and infra index; on false the entry is left in place.
				bool capture = owner.ThemaDungeon.CaptureInvite(chatData.ThemaDungeonInvite.DungeonIndex,
					chatData.ThemaDungeonInvite.ModeIndex, chatData.ThemaDungeonInvite.DungeonNo, chatData.ThemaDungeonInvite.InfraIndex);				
				
				if(capture == false)
				{
					NFunction.NUI.SystemMessage.Notify("ThemaDungeon_WaitAccept");					
					return;
				}
				
				// The dungeon's table entry and mode are written to the user's thema-dungeon state
				// as the accept request is sent.
				ThemaDungeon.Flyweight fly = ThemaDungeon.Static.Instance.Container.SearchIndex(this.chatData.ThemaDungeonInvite.DungeonIndex);

				Logic.NFeature.NProperty.ThemaDungeon thema = owner.ThemaDungeon;				
				thema.Flyweight = fly;
				thema.ModeIndex = chatData.ThemaDungeonInvite.ModeIndex;
					
				Logic.NPerform.NGame.NThemaDungeon.QA_Accept.Send(chatData.ThemaDungeonInvite.InfraIndex, chatData.ThemaDungeonInvite.DungeonNo);
				// After sending, only the sub-state that matches the invite's dungeon type is
				// cleared (NetPyramid or QuestDungeon); other types clear nothing.
				if (this.chatData.ThemaDungeonType == ThemaDungeonType.NetPyramid)
				{
					Logic.Static.Entity.User.ThemaDungeon.NetPyramid.Clear();
				}
				else
				if (this.chatData.ThemaDungeonType == ThemaDungeonType.QuestDungeon)
				{
					Logic.Static.Entity.User.ThemaDungeon.QuestDungeon.Clear();
				}
			}
			else if(this.chatData.Type == NGameObject.NControl.NChat.Type.AutomaticJoinPossbleParty)
			{
				if(!Logic.Static.Entity.User.Property.Battler.IsEnable)
				{
					SystemMessage.Notify("CannotUseAutoMove");
					return;
				}
				
				Party.AutomaticJoin(true);
			}
			
			// 채팅 메시지 창을 닫고, 빠른 채팅창이 있으면 다음 빠른 채팅을 선택한다.
			Chat.Remove(this.chatData.Key);
			Chat.Close();
			field.Chat.Control.QuickChat.SubQuickChat();
		}
	}
	
	public class Channel : NBase.NObject.IHandler
	{
		public Channel()
		{
		}
		
		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		/// <summary>
		/// Does nothing while the macro panel is shown. Otherwise the battler must be enabled
		/// before the channel list is requested from the server.
		/// </summary>
		public void OnUp()
		{
			NGameObject.NObject.Field field		= NGameObject.NObject.Static.Instance.Field;
			if(field.Chat.Control.Macro.activeSelf)
				return;
			
			if(!Logic.Static.Entity.User.Property.Battler.IsEnable)
			{
				SystemMessage.Notify("CannotUseAutoMove");
				return;
			}	
			
			Logic.NPerform.NGame.NUser.QA_RefreshChannelList.Send();
		}
	}
	
	public class ChatShowItemButton : NBase.NObject.IHandler
	{
		/// <summary>
		/// Key into the chat control's ChatDataTree.DataDictionary. SetChatIndex lets one button
		/// instance point at a different entry.
		/// </summary>
		private uint ChatIndex;
		
		public ChatShowItemButton(uint index)
		{
			this.ChatIndex = index;
			
		}
		public void SetChatIndex(uint index)
		{
			this.ChatIndex = index;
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
			NGameObject.NControl.Chat control = NGameObject.NObject.Static.Instance.Field.Chat.Control;	
			NGameObject.NControl.NChat.ChatDataTree.ChatData chatData;
			// If the entry is no longer in the dictionary, for example after it was removed, the
			// press does nothing.
			bool findFlag = control.ChatDataTree.DataDictionary.TryGetValue(this.ChatIndex, out chatData);
			if(false == findFlag)
				return;
				
			// Shows the item attached to the chat entry in the megaphone item info popup.
			NFunction.MegaphoneItemInfoPopup.Open(chatData.ShowItem, false);
		}
	}

	public class Clear : NBase.NObject.IHandler
	{
		public Clear()
		{
		}
		
		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{
			Chat.Clear();
		}
	}

	public class Close : NBase.NObject.IHandler
	{		
		public Close()
		{			
		}
		
		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{
			Chat.Close();
		}
	}
	
	public class FindUser : NBase.NObject.IHandler
	{
		public FindUser()
		{
		}
		
		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{
			Chat.OpenFindUser();
		}
	}
	
	public class InputBox : NBase.NObject.IHandler
	{
		public InputBox()
		{
		}
		
		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{
			Chat.ShowInputBox();
		}
	}
	
	public class Macro : NBase.NObject.IHandler
	{		
		public Macro()
		{
		}
		
		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{
			Chat.OpenMacro();
		}
	}
	
	/// <summary>
	/// Macro1 through Macro5 select macro messages at zero-based positions 0 to 4; Macro1 passes 0.
	/// </summary>
	public class Macro1 : NBase.NObject.IHandler
	{
		public Macro1()
		{
		}
		
		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{
			Chat.SelectMacroMessage(0);
		}
	}	

	public class Macro2 : NBase.NObject.IHandler
	{
		public Macro2()
		{
		}
		
		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{
			Chat.SelectMacroMessage(1);
		}
	}

	public class Macro3 : NBase.NObject.IHandler
	{
		public Macro3()
		{
		}
		
		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{
			Chat.SelectMacroMessage(2);
		}
	}
	
	public class Macro4 : NBase.NObject.IHandler
	{
		public Macro4()
		{
		}
		
		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{
			Chat.SelectMacroMessage(3);
		}
	}

	public class Macro5 : NBase.NObject.IHandler
	{
		public Macro5()
		{
		}
		
		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{
			Chat.SelectMacroMessage(4);
		}
	}
	
	/// <summary>
	/// MacroIndex1 through MacroIndex5 select macro indices 0 to 4 in the same way.
	/// </summary>
	public class MacroIndex1 : NBase.NObject.IHandler
	{
		public MacroIndex1()
		{
		}
		
		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{
			Chat.SelectMacroIndex(0);
		}
	}	

	public class MacroIndex2 : NBase.NObject.IHandler
	{
		public MacroIndex2()
		{
		}
		
		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{
			Chat.SelectMacroIndex(1);
		}
	}

	public class MacroIndex3 : NBase.NObject.IHandler
	{
		public MacroIndex3()
		{
		}
		
		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{
			Chat.SelectMacroIndex(2);
		}
	}
	
	public class MacroIndex4 : NBase.NObject.IHandler
	{
		public MacroIndex4()
		{
		}
		
		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{
			Chat.SelectMacroIndex(3);
		}
	}

	public class MacroIndex5 : NBase.NObject.IHandler
	{
		public MacroIndex5()
		{
		}
		
		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{
			Chat.SelectMacroIndex(4);
		}
	}
}

namespace NGameProcess.NField.NHandler.NControl.NChat.NChatPopup
{
	using System.Collections.Generic;
	
	using NBase;
	using NGameObject;
	using NGameObject.NResource;
	using NGameObject.NControl;
	using NGameObject.NControl.NChat;
	
	using UnityEngine;
	using NGameObject.NObject.NField.NControl;
	using Logic.NTable.NFlyweight.NThemaDungeon;
	using Logic.NFeature.NProperty;
	using NGameProcess.NStatic;

	using NGameProcess.NField.NFunction;

	using NGameProcess.NField.NFunction.NUI;
	using Logic;

	// 쪽지 입력창을 닫는다.
	public class Cancel : NBase.NObject.IHandler
	{
		/// <summary>
		/// The input panel object that this Cancel hides.
		/// </summary>
		private GameObject gameObj;
		public Cancel(GameObject obj)
		{
			this.gameObj = obj;
		}
		
		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		/// <summary>
		/// Closes the keyboard and hides the panel. The input box collider is turned back on only
		/// while a whisper target is selected.
		/// </summary>
		public void OnUp()
		{
			NGameObject.NControl.Chat	control	= NGameObject.NObject.Static.Instance.Field.Chat.Control;
			Keyboard.Close();
			this.gameObj.SetActive(false);
			
			if(control.selectWhisper)
			{
				control.BtnInputBox.GetComponent<Collider>().enabled = true;
			}
		}
	}
	
	public class ConfirmUserSearch : NBase.NObject.IHandler
	{
		public ConfirmUserSearch()
		{
		}
		
		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{
			// The keyboard closes even when nothing is sent.
			Keyboard.Close();

			NGameObject.NControl.Chat	control		= NGameObject.NObject.Static.Instance.Field.Chat.Control;
			NGameObject.NControl.NChat.UserSearch	userSearch	= control.UserSearch;
			// An empty nickname sends nothing and leaves the state unchanged.
			if(userSearch.NickNameValue.Equals(string.Empty))
				return;
			
			Logic.NPerform.NGame.NUser.QA_NickNameSearch.Send(userSearch.NickNameValue);
			// After the request, the stored nickname, its displayed text and the over-length flag
			// are reset, so the next search starts empty.
			userSearch.NickNameValue = string.Empty;
			userSearch.TextNickName.SetText(string.Empty);
			userSearch.MaxMessageLengthFlag = false;
		}
	}

	public class UserSearchInputBox : NBase.NObject.IHandler
	{
		public UserSearchInputBox()
		{
		}
		
		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		/// <summary>
		/// Clears any previous nickname and the over-length flag before opening the keyboard, so
		/// CallbackInput starts from an empty value.
		/// </summary>
		public void OnUp()
		{
			NGameObject.NControl.Chat	control			= NGameObject.NObject.Static.Instance.Field.Chat.Control;
			UserSearch	userSearch	= control.UserSearch;
			userSearch.NickNameValue = string.Empty;
			userSearch.TextNickName.SetText(string.Empty);
			
			userSearch.MaxMessageLengthFlag = false;
			Keyboard.Open(this.CallbackInput, true);
		}
		
		/// <summary>
		/// Called by the keyboard with the current full text and whether input has ended. Text
		/// longer than MaxMessageLength is rejected, and the last accepted value stays. For
		/// example, with a maximum of 12, a 13-character text shows the notice once. Further
		/// over-long texts stay silent until accepted text clears the flag.
		/// </summary>
		public void CallbackInput(string text, bool isEnd)
		{
			NGameObject.NControl.Chat	control			= NGameObject.NObject.Static.Instance.Field.Chat.Control;
			UserSearch	userSearch	= control.UserSearch;
			if(userSearch.MaxMessageLength < text.Length)
			{
				if(!userSearch.MaxMessageLengthFlag)
				{
					userSearch.MaxMessageLengthFlag = true;
					NFunction.NUI.SystemMessage.Notify("Chat_MaxMessageLength_Over");
				}
				
				return;
			}
			
			userSearch.MaxMessageLengthFlag = false;
			userSearch.NickNameValue = text;
			userSearch.TextNickName.SetText(text);
						
			// When input ends, this follows the same steps as ConfirmUserSearch: close the
			// keyboard, skip an empty nickname, otherwise send the search and reset the state.
			if(isEnd)
			{
				Keyboard.Close();
				if(userSearch.NickNameValue.Equals(string.Empty))
					return;
				
				Logic.NPerform.NGame.NUser.QA_NickNameSearch.Send(userSearch.NickNameValue);
				userSearch.NickNameValue = string.Empty;
				userSearch.TextNickName.SetText(string.Empty);
				userSearch.MaxMessageLengthFlag = false;
			}
		}
	}
	
	public class UserSearchSuccessClose : NBase.NObject.IHandler
	{
		public UserSearchSuccessClose()
		{
		}
		
		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{
			NGameObject.NControl.Chat	control			= NGameObject.NObject.Static.Instance.Field.Chat.Control;
			NGameObject.NControl.NChat.UserSearchSuccess	userSearchSuccess	= control.UserSearchSuccess;
			// Closes the keyboard before closing the search result panel.
			Keyboard.Close();
			userSearchSuccess.Close();
		}
	}
	
	public class UserSearchSuccessInviteFriend : NBase.NObject.IHandler
	{
		public UserSearchSuccessInviteFriend()
		{
		}

		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{
			NGameObject.NObject.Field	field	= NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.NChat.UserSearchSuccess	userSearchSuccess	= field.Chat.Control.UserSearchSuccess;
			// Sends a friend invite to the user chosen in the search result.
			NFunction.NChat.Chat.FriendInviteSend(userSearchSuccess.SelectUserData.CharNo);
		}
	}

	public class UserSearchSuccessInviteFriendDisable : NBase.NObject.IHandler
	{
		public UserSearchSuccessInviteFriendDisable()
		{
		}

		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{
			// Temp.Key is cast to string, so it must hold a string or null. A null or empty key
			// shows nothing.
			string errorKey = (string)UIBase.NComponent.Static.Instance.Temp.Key;
			if(false == string.IsNullOrEmpty(errorKey))
			{
				SystemMessage.Notify(errorKey);
				return;
			}
		}
	}

	public class UserSearchSuccessInviteGuild : NBase.NObject.IHandler
	{
		public UserSearchSuccessInviteGuild()
		{
		}

		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{			
			// The checks run in this order: the player has a guild, the player is its leader, and
			// the guild is not full. A guild is full when the member count reaches the maximum,
			// for example 30 of 30. Each failed check shows its own notice and sends nothing.
			Logic.NFeature.Guild	guild	= Logic.Static.Entity.User.Property.Guilder.Guild;
			if(guild == null)
			{
				SystemMessage.Notify("Guild_NotContainsGuild");
				return;
			}
			
			bool isLeader = NFunction.Guild.IsGuildLeader(Logic.Static.Entity.User);
			if(isLeader == false)
			{
				SystemMessage.Notify("Guild_CantInviteNoPermission");
				return;
			}
			
			if(guild.GuilderTree.Count >= guild.guilderMaxCount)
			{
				SystemMessage.Notify("Guild_CantInviteMaxGuilder");
				return;
			}
			
			NGameObject.NObject.Field			field	= NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.NChat.UserSearchSuccess	userSearchSuccess	= field.Chat.Control.UserSearchSuccess;
			NFunction.NChat.Chat.GuildInviteSend(userSearchSuccess.SelectUserData.CharNo);
		}
	}

	public class UserSearchSuccessInviteGuildDisable : NBase.NObject.IHandler
	{
		public UserSearchSuccessInviteGuildDisable()
		{
		}

		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{
			string errorKey = (string)UIBase.NComponent.Static.Instance.Temp.Key;
			if(false == string.IsNullOrEmpty(errorKey))
			{
				SystemMessage.Notify(errorKey);
				return;
			}
		}
	}

	public class UserSearchSuccessInviteParty : NBase.NObject.IHandler
	{
		public UserSearchSuccessInviteParty()
		{
		}

		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{
			NGameObject.NObject.Field	field	= NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.NChat.UserSearchSuccess	userSearchSuccess	= field.Chat.Control.UserSearchSuccess;
			// Party invites pass both the character number and the name of the selected user.
			NFunction.NChat.Chat.PartyInviteSend(userSearchSuccess.SelectUserData.CharNo, userSearchSuccess.SelectUserData.CharName);
		}
	}

	public class UserSearchSuccessInvitePartyDisable : NBase.NObject.IHandler
	{
		public UserSearchSuccessInvitePartyDisable()
		{
		}

		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{
			string errorKey = (string)UIBase.NComponent.Static.Instance.Temp.Key;
			if(false == string.IsNullOrEmpty(errorKey))
			{
				SystemMessage.Notify(errorKey);
				return;
			}
		}
	}

	public class UserSearchSuccessSelWhisper : NBase.NObject.IHandler
	{
		public UserSearchSuccessSelWhisper()
		{
		}

		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{
			NGameObject.NObject.Field		field				= NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.Chat	control				= NGameObject.NObject.Static.Instance.Field.Chat.Control;
			NGameObject.NControl.NChat.UserSearchSuccess	userSearchSuccess	= control.UserSearchSuccess;

			if (field == null)
			{
				return;
			}

			if (null == field.Chat || null == field.Chat.Control)
			{
				return;		
			}

			
			// Adds the selected user as a whisper target, then closes the result panel.
			Keyboard.Close();
			NFunction.NChat.Chat.AddSendWhisperUser(userSearchSuccess.SelectUserData.CharNo, userSearchSuccess.SelectUserData.CharName);
			userSearchSuccess.Close();
		}
	}
	
	public class UserSearchSuccessSelWhisperDisable : NBase.NObject.IHandler
	{
		public UserSearchSuccessSelWhisperDisable()
		{
		}

		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{
			string errorKey = (string)UIBase.NComponent.Static.Instance.Temp.Key;
			if(false == string.IsNullOrEmpty(errorKey))
			{
				SystemMessage.Notify(errorKey);
				return;
			}
		}
	}

	public class UserSearchSuccessUserInfo : NBase.NObject.IHandler
	{
		public UserSearchSuccessUserInfo()
		{
		}

		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{
			NGameObject.NObject.Field		field				= NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.NChat.UserSearchSuccess	userSearchSuccess	= field.Chat.Control.UserSearchSuccess;
			// Requests the selected user's mini view from the server, then closes the chat window.
			Logic.NPerform.NGame.NUser.QA_UserMiniView.Send(userSearchSuccess.SelectUserData.CharNo);
			NFunction.NChat.Chat.Close();
		}
	}
}

namespace NGameProcess.NField.NHandler.NControl.NChat
{	
	public class NewMessage : NBase.NObject.IHandler
	{
		public NewMessage()
		{
		}
		
		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{
			NGameObject.NObject.Field field		= NGameObject.NObject.Static.Instance.Field;	
			NGameObject.NControl.Chat control	= field.Chat.Control;
			
			// The new-message indicator is closed first, then the chat's position is recalculated.
			control.CloseNewMessage();
			NFunction.NChat.Chat.UpdatePosition();
		}
	}
	
	public class QuickChatClose : NBase.NObject.IHandler
	{
		public QuickChatClose()
		{
		}
		
		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{
			NGameObject.NObject.Field field		= NGameObject.NObject.Static.Instance.Field;	
			NGameObject.NControl.Chat	control	= field.Chat.Control;
			
			// Only hides the quick chat; its entries are left as they are.
			control.QuickChat.SetDisable();
		}
	}
	
	public class QuickChatNext : NBase.NObject.IHandler
	{
		public QuickChatNext()
		{
		}
		
		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{
			NGameObject.NObject.Field field		= NGameObject.NObject.Static.Instance.Field;	
			NGameObject.NControl.Chat	control	= field.Chat.Control;	
			
			// QuickChatNext and QuickChatPrev step the quick chat forward and back through the
			// control's Next and Prev.
			control.QuickChat.Next();
		}
	}
	
	public class QuickChatPrev : NBase.NObject.IHandler
	{
		public QuickChatPrev()
		{
		}
		
		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}
		
		public void OnUp()
		{
			NGameObject.NObject.Field field		= NGameObject.NObject.Static.Instance.Field;	
			NGameObject.NControl.Chat	control	= field.Chat.Control;	
			
			control.QuickChat.Prev();
		}
	}
}
