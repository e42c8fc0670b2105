/*
 * Fills in the follow confirmation when a follow button in the friend follow list is released. The
 * clicked row comes from the shared UI Temp key, and the player's CallPartyFollow flag chooses
 * between the party-leader path and the friend path. Each path first opens its confirm popup and
 * then checks the data it needs. When any piece is missing, it closes both the confirm popup and
 * the list popup and reopens the list. Otherwise it writes a formatted message and the row's
 * character number, handle and name into FriendFollowConfirm, where ConfirmFriendFollow reads
 * them.
 */
using ClientLogic.Table.NFlyweight.NLanguage;
using ClientLogic.Table.NFlyweight.NWorld;
using Logic.NFeature;
using Logic.NFeature.NProperty;
using Logic.NTable.NFlyweight.NWorld;
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NControl.NUserList;
using NGameObject.NControl.NUserList.NPopup.NFriendFollow;
using NGameObject.NObject;
using UIBase.NComponent;
using System.Collections.Generic;
namespace NGameProcess.NField.NHandler.NControl.NUserList.NFriendFollow
{
	public class BtnFollow : IHandler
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
			// The key is cast with as, so it is null when the released control stored something
			// other than a FriendListItem.
			FriendListItem friendListItem = UIBase.NComponent.Static.Instance.Temp.Key as FriendListItem;
			Field field = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.UserList control = field.UserList.Control;
			if (global::Logic.Static.Entity.User.Property.Player.CallPartyFollow)
			{
				// The confirm popup is opened before the checks, and each failure branch below
				// closes it again.
				control.UserListSet.UserListPopup.Open(UserListPopup.EPopupType.PartyLeaderFollowConfirm, string.Empty);
				global::Logic.NFeature.User user = global::Logic.Static.Entity.User;
                global::Logic.NFeature.Party party = user.Property.Player.Party;
				// No party, or a party without a leader, sends the player back to a freshly
				// reopened leader follow list: close the confirm popup, close the list, then open
				// the list.
				if (party == null)
				{
					control.UserListSet.UserListPopup.Close(UserListPopup.EPopupType.PartyLeaderFollowConfirm);
					control.UserListSet.UserListPopup.Close(UserListPopup.EPopupType.PartyLeaderFollow);
					control.UserListSet.UserListPopup.Open(UserListPopup.EPopupType.PartyLeaderFollow, string.Empty);
				}
				else if (party.Leader == null)
				{
					control.UserListSet.UserListPopup.Close(UserListPopup.EPopupType.PartyLeaderFollowConfirm);
					control.UserListSet.UserListPopup.Close(UserListPopup.EPopupType.PartyLeaderFollow);
					control.UserListSet.UserListPopup.Open(UserListPopup.EPopupType.PartyLeaderFollow, string.Empty);
				}
				else
				{
					// The loop finds the leader's entry in the party's member tree by comparing
					// character numbers. Only the world name comes from that entry; the name and
					// identifiers still come from the clicked row.
					foreach (KeyValuePair<uint, global::Logic.NFeature.Party.Partner> current in party.UserTree)
					{
						global::Logic.NFeature.Party.Partner value = current.Value;
						if (party.Leader == null)
						{
							break;
						}
						if (current.Value.CharNo == party.Leader.CharNo)
						{
							string worldName = string.Empty;
							// A leader without a world leaves worldName empty, so the message's
							// second placeholder is filled with an empty string.
							if (value.World != null)
							{
								ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight flyweight = value.World.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;
								worldName = Language.Static.Instance.GetMessage(flyweight.WorldName);
							}
							string message = Language.Static.Instance.GetMessage("UserList_FriendFollowConfirm_Message");
							// string.Format fills index 0 with the row's character name and index
							// 1 with the world name, so the template's placeholders must use those
							// indices.
							string confirmMessage = string.Format(message, friendListItem.SelectUserData.CharName, worldName);
							// These three identifiers are what ConfirmFriendFollow reads later to
							// check the target and send the follow request.
							control.UserListSet.UserListPopup.FriendFollowConfirm.TextMessage.SetText(confirmMessage, false);
							control.UserListSet.UserListPopup.FriendFollowConfirm.SelectUserData.CharNo = friendListItem.SelectUserData.CharNo;
							control.UserListSet.UserListPopup.FriendFollowConfirm.SelectUserData.Handle = friendListItem.SelectUserData.Handle;
							control.UserListSet.UserListPopup.FriendFollowConfirm.SelectUserData.CharName = friendListItem.SelectUserData.CharName;
						}
					}
				}
			}
			else
			{
				// Friend path: the confirm popup is likewise opened first and closed again on any
				// failed lookup.
				control.UserListSet.UserListPopup.Open(UserListPopup.EPopupType.FriendFollowConfirm, string.Empty);
				global::Logic.NFeature.NProperty.Friend friend = global::Logic.Static.Entity.User.Friend;
				// Search looks the friend up by the row's character number. A null result, missing
				// FriendData or a world index of 0 all fall back to reopening the friend follow
				// list.
				global::Logic.NFeature.NProperty.Friend.Info info = friend.Search(friendListItem.SelectUserData.CharNo);
				if (info == null)
				{
					control.UserListSet.UserListPopup.Close(UserListPopup.EPopupType.FriendFollowConfirm);
					control.UserListSet.UserListPopup.Close(UserListPopup.EPopupType.FriendFollow);
					control.UserListSet.UserListPopup.Open(UserListPopup.EPopupType.FriendFollow, string.Empty);
				}
				else
				{
					global::Logic.NFeature.NProperty.Friend.FriendData friendData = info.FriendData;
					if (friendData == null)
					{
						control.UserListSet.UserListPopup.Close(UserListPopup.EPopupType.FriendFollowConfirm);
						control.UserListSet.UserListPopup.Close(UserListPopup.EPopupType.FriendFollow);
						control.UserListSet.UserListPopup.Open(UserListPopup.EPopupType.FriendFollow, string.Empty);
					}
					else
					{
						string worldName = string.Empty;
						if (friendData.WorldIndex == 0)
						{
							control.UserListSet.UserListPopup.Close(UserListPopup.EPopupType.FriendFollowConfirm);
							control.UserListSet.UserListPopup.Close(UserListPopup.EPopupType.FriendFollow);
							control.UserListSet.UserListPopup.Open(UserListPopup.EPopupType.FriendFollow, string.Empty);
						}
						else
						{
							// The logic-side world row is found by index. Its pair field holds the
							// client-side row, whose WorldName is passed to the language table.
							global::Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight pair = global::Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex(friendData.WorldIndex);
							if (pair == null)
							{
								control.UserListSet.UserListPopup.Close(UserListPopup.EPopupType.FriendFollowConfirm);
								control.UserListSet.UserListPopup.Close(UserListPopup.EPopupType.FriendFollow);
								control.UserListSet.UserListPopup.Open(UserListPopup.EPopupType.FriendFollow, string.Empty);
							}
							else
							{
								global::ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight binaryFlyweight = pair.pair as global::ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;
								worldName = Language.Static.Instance.GetMessage(binaryFlyweight.WorldName);
								string message2 = Language.Static.Instance.GetMessage("UserList_FriendFollowConfirm_Message");
								// Uses the same template, placeholders and fields as the party
								// path above.
								string confirmMessage = string.Format(message2, friendListItem.SelectUserData.CharName, worldName);
								control.UserListSet.UserListPopup.FriendFollowConfirm.TextMessage.SetText(confirmMessage, false);
								control.UserListSet.UserListPopup.FriendFollowConfirm.SelectUserData.CharNo = friendListItem.SelectUserData.CharNo;
								control.UserListSet.UserListPopup.FriendFollowConfirm.SelectUserData.Handle = friendListItem.SelectUserData.Handle;
								control.UserListSet.UserListPopup.FriendFollowConfirm.SelectUserData.CharName = friendListItem.SelectUserData.CharName;
							}
						}
					}
				}
			}
		}
	}
}
