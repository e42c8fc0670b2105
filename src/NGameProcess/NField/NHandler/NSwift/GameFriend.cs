/*
 * FriendTabControl is the gate for the list updates. It yields the user list control only when the
 * field, the list and its control exist and the friend tab is selected. Row changes are skipped
 * otherwise, while the system messages still appear. A refresh finds the row by character number,
 * and insert and delete go through the friend tab object of the user list function. An incoming
 * invite becomes a chat entry that the quick chat pops up.
 */
using ChatData = NGameObject.NControl.NChat.ChatDataTree.ChatData;
using ETab = NGameObject.NControl.NUserList.UserListSet.ETab;
using NUI = NGameProcess.NField.NFunction.NUI;
using Chat = NGameProcess.NField.NFunction.NChat.Chat;

namespace NGameProcess.NField.NHandler.NSwift
{
    /// <summary>
    /// Receives friend events. The replies have already changed Logic.Static.Entity.User.Friend;
    /// these methods bring the user list's friend tab, the chat and the system messages in step.
    /// </summary>
    internal class GameFriend : Logic.NEvent.IGameFriend
    {
        public GameFriend()
        {

        }

        /// <summary>
        /// The user list control while its friend tab is shown, else null.
        /// </summary>
        private static NGameObject.NControl.UserList FriendTabControl()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.UserList || null == field.UserList.Control)
                return null;
            // A list open on another tab counts as absent, so its rows are left as they are.
            if (ETab.Friend != field.UserList.Control.UserListSet.eTab)
                return null;
            return field.UserList.Control;
        }

        public void OnReflashItem(ulong friendCharNo, bool online, ushort channelIndex, ushort level, int worldIndex, System.DateTime logoutTime)
        {
            NGameObject.NControl.UserList control = FriendTabControl();
            if (null == control)
                return;

            // Rows are scanned in order, and the loop stops at the first one with this CharNo;
            // when none matches, nothing changes.
            foreach (var listItem in control.UserListSet.UserListGroup.ListItem)
            {
                var item = listItem.Item as NGameObject.NControl.NUserList.UserListItemSet;
                if (null == item || friendCharNo != item.SelectUserData.CharNo)
                    continue;

                // The world name is looked up as the friend tab does; world index zero leaves it empty.
                string worldName = string.Empty;
                if (0 != worldIndex)
                {
                    // An unknown world index gives null here and leaves the name empty.
                    var world = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex(worldIndex);
                    if (null != world)
                    {
                        var worldData = world.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;
                        // WorldName is passed to the language table's GetMessage, and its result
                        // is what the row shows.
                        worldName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(worldData.WorldName);
                    }
                }
                var tabFriend = item.TabList[(int)ETab.Friend] as NGameObject.NControl.NUserList.NUserListItemSet.TabFriend;
                // The channel is shown as its number text; channel 3 shows "3".
                tabFriend.Connection(online, channelIndex.ToString(), worldName, logoutTime);

                item.Connection(online, item.SelectUserData.CharName);
                // Each pair below is set to opposite values, so online shows the info and whisper
                // buttons, and offline shows the offline info and the disabled whisper object
                // instead.
                item.BtnOnlineUserInfo.gameObject.SetActive(online);
                item.OfflineUserInfoObject.SetActive(!online);
                item.BtnWhisper.gameObject.SetActive(online);
                item.WhisperDisableObject.SetActive(!online);
                break;
            }
        }

        public void OnInvite(string accepterName)
        {
            NUI.SystemMessage.Notify("Friend_Invite", accepterName);
        }

        public void OnInvite(ulong requesterCharNo, uint requesterHandle, string requesterName)
        {
            // The request is answered from the chat (accept sends QA_FriendAccept, refuse QA_FriendRefuse).
            ChatData chatData = new ChatData();
            chatData.Type = NGameObject.NControl.NChat.Type.FriendInvite;
            chatData.FormatType = NGameObject.NControl.NChat.FormatType.Join;
            chatData.CharNo = requesterCharNo;
            chatData.AgentHandle = requesterHandle;
            chatData.Name = requesterName;
            // The entry keeps the requester's CharNo and AgentHandle, which the chat's accept and
            // refuse answers need.
            Chat.Add(chatData);
            // The chat's quick chat pops it up with its accept and refuse buttons.
            NGameObject.NObject.Static.Instance.Field.Chat.Control.QuickChat.SetEnable(chatData);
        }

        public void OnFriendInsert(ulong charNo)
        {
            // Nothing is inserted while the friend tab is not shown, and a missing friend record
            // or missing FriendData also stops it.
            if (null == FriendTabControl())
                return;

            var friendInfo = Logic.Static.Entity.User.Friend.Search(charNo);
            if (null == friendInfo || null == friendInfo.FriendData)
                return;

            // GetTab returns the general tab, and the cast to NTab.Friend gives the Insert that
            // takes friend info.
            var tab = NGameProcess.NField.NFunction.NUserList.Static.Instance.GetTab(ETab.Friend) as NGameProcess.NField.NFunction.NUserList.NTab.Friend;
            tab.Insert(friendInfo);
        }

        /// <summary>
        /// The field has no cash shop friend list; the friend ranking the same reply filled is
        /// redrawn while the ranking popup shows it.
        /// </summary>
        public void OnCashShopFriendInsert(ulong charNo)
        {
            // Without the ranking popup, nothing is redrawn.
            if (null == NGameObject.NObject.Static.Instance.Field.RankingPopup)
                return;

            NGameProcess.NField.NFunction.Ranking.SortFriendData();
            // The scroll view is refilled after the sort, so it shows the new order.
            NGameProcess.NField.NFunction.Ranking.SetFriendScrollView(0);
        }

        public void OnNotExistFriend()
        {
            NUI.SystemMessage.Notify("Friend_NotExist");
        }

        public void OnDelete(ulong deleteCharNo, string deleteCharName)
        {
            // The row is removed only while the friend tab is shown, but the delete message always
            // appears.
            if (null != FriendTabControl())
                NGameProcess.NField.NFunction.NUserList.Static.Instance.GetTab(ETab.Friend).Remove(deleteCharNo);

            NUI.SystemMessage.Notify("Friend_Delete", deleteCharName);
        }

        public void OnOnline(ulong charNo)
        {
            // The online and offline messages need the name from the friend record, so an unknown
            // character number shows nothing.
            var friendInfo = Logic.Static.Entity.User.Friend.Search(charNo);
            if (null == friendInfo || null == friendInfo.FriendData)
                return;

            NUI.SystemMessage.Notify("Friend_Online", friendInfo.FriendData.Name);
        }

        public void OnOffline(ulong charNo)
        {
            var friendInfo = Logic.Static.Entity.User.Friend.Search(charNo);
            if (null == friendInfo || null == friendInfo.FriendData)
                return;

            NUI.SystemMessage.Notify("Friend_Offline", friendInfo.FriendData.Name);
        }

        public void OnFriendRefuse(string charName)
        {
            NUI.SystemMessage.Notify("Friend_Refuse", charName);
        }
    }
}
