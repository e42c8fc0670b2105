/*
 * Checks and sends a follow request when the follow confirmation is accepted. It stops with a
 * notice when the user's battler is disabled or the user's own world type is one of three blocked
 * types. When CallPartyFollow is set, the target's world index comes from the party member tree;
 * otherwise it comes from the friend tree. Both use the character number BtnFollow stored in
 * FriendFollowConfirm. The target world's type and the portal condition into it then decide
 * between a notice and QA_FriendFollow, whose second argument is 1 for a party follow and 0 for a
 * friend follow.
 */
using NBase.NObject;
using NGameObject.NControl.NUserList.NPopup;
using NGameObject.NObject;
using Logic.NFeature;
using Logic.NFeature.NProperty;
using Logic.NPerform.NGame.NUser;
using Logic.NTable.NFlyweight.NWorld;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NChat;
using NGameProcess.NField.NFunction.NUI;
using System;
using System.Collections.Generic;
namespace NGameProcess.NField.NHandler.NControl.NUserList.NUserListPopup
{
	public class ConfirmFriendFollow : IHandler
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
			if (!global::Logic.Static.Entity.User.Property.Battler.IsEnable)
			{
				SystemMessage.Notify("CannotUseAutoMove");
				return;
			}
			NGameObject.NControl.UserList control = NGameObject.NObject.Static.Instance.Field.UserList.Control;
			FriendFollowConfirm friendFollowConfirm = control.UserListSet.UserListPopup.FriendFollowConfirm;
			global::Logic.NFeature.User user = global::Logic.Static.Entity.User;
			// The current world's emigrater type string is compared with "WaitRoom",
			// "EliteDungeon" and "Expedition"; a match returns with the my-place notice.
			string type = user.Property.World.Flyweight.Emigrater.Type.Type;
			if (type.Equals("WaitRoom") || type.Equals("EliteDungeon") || type.Equals("Expedition"))
			{
				ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight systemMessage = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("UserList_FriendFollow_MyPlace_NotMove");
				ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("UserList_FriendFollow_MyPlace_NotMove");
				string message = language.Msg.Value;
				SystemMessage.Notify(message, systemMessage.MessageType.Flyweight);
				Chat.AddSystem(message);
				return;
			}
			// -1 means no world was found. If the party loop matches nobody, it stays -1 and the
			// method returns at the check after the lookup.
			int worldIndex = -1;
			if (global::Logic.Static.Entity.User.Property.Player.CallPartyFollow)
			{
				global::Logic.NFeature.User user2 = user;
                global::Logic.NFeature.Party party = user2.Property.Player.Party;
				// The loop ends early only when the party has no leader. Otherwise every member is
				// scanned, and the last one matching the stored character number sets worldIndex.
				foreach (KeyValuePair<uint, global::Logic.NFeature.Party.Partner> current in party.UserTree)
				{
					global::Logic.NFeature.Party.Partner partner = current.Value;
					if (party.Leader == null)
					{
						break;
					}
					if (current.Value.CharNo == friendFollowConfirm.SelectUserData.CharNo)
					{
						// A matched member without a world ends the handler with no notice.
						if (partner.World == null)
						{
							return;
						}
						ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight binaryFlyweight = partner.World.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;
						worldIndex = binaryFlyweight.Index;
					}
				}
			}
			else
			{
				global::Logic.NFeature.NProperty.Friend friend = user.Friend;
				// On the friend path, a missing friend property, an unknown character number or
				// absent FriendData each return with no notice.
				if (friend == null)
				{
					return;
				}
				global::Logic.NFeature.NProperty.Friend.Info info = null;
				bool isFriend = friend.Tree.TryGetValue(friendFollowConfirm.SelectUserData.CharNo, out info);
				if (!isFriend)
				{
					return;
				}
				if (info.FriendData == null)
				{
					return;
				}
				worldIndex = info.FriendData.WorldIndex;
			}
			// The lookup runs before the range check, so SearchIndex also receives -1. Either a
			// null row or a negative index returns with no notice.
			global::Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight pair = global::Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex(worldIndex);
			if (pair == null || worldIndex < 0)
			{
				return;
			}
			// The same three blocked types are checked on the target's world, and this notice
			// formats the target's name into its message.
			type = pair.Emigrater.Type.Type;
			if (type.Equals("WaitRoom") || type.Equals("EliteDungeon") || type.Equals("Expedition"))
			{
				ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight systemMessage = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("UserList_FriendFollow_FriendPlace_NotMove");
				ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("UserList_FriendFollow_FriendPlace_NotMove");
				string message = string.Format(language.Msg.Value, friendFollowConfirm.SelectUserData.CharName);
				SystemMessage.Notify(message, systemMessage.MessageType.Flyweight);
				Chat.AddSystem(message);
				return;
			}
			// Close_Level and Close_Quest each produce a notice, with Close_Quest reusing the
			// friend-place message; any other condition sends the request.
			Portal.PortalCondition allPortalConditionByToPlace = Portal.GetAllPortalConditionByToPlace(pair);
			if (allPortalConditionByToPlace == Portal.PortalCondition.Close_Level)
			{
				ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight systemMessage = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("UserList_FriendFollow_NotRequiredLevel");
				ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("UserList_FriendFollow_NotRequiredLevel");
				string message = string.Format(language.Msg.Value, friendFollowConfirm.SelectUserData.CharName);
				SystemMessage.Notify(message, systemMessage.MessageType.Flyweight);
				Chat.AddSystem(message);
			}
			else if (allPortalConditionByToPlace == Portal.PortalCondition.Close_Quest)
			{
				ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight systemMessage = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("UserList_FriendFollow_FriendPlace_NotMove");
				ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("UserList_FriendFollow_FriendPlace_NotMove");
				string message = string.Format(language.Msg.Value, friendFollowConfirm.SelectUserData.CharName);
				SystemMessage.Notify(message, systemMessage.MessageType.Flyweight);
				Chat.AddSystem(message);
			}
			else
			{
				// CallPartyFollow is read again here and picks the mode value sent with the
				// request: 1 for party, 0 for friend.
				if (global::Logic.Static.Entity.User.Property.Player.CallPartyFollow)
				{
					QA_FriendFollow.Send(friendFollowConfirm.SelectUserData.CharNo, 1u);
				}
				else
				{
					QA_FriendFollow.Send(friendFollowConfirm.SelectUserData.CharNo, 0u);
				}
			}
		}
	}
}
