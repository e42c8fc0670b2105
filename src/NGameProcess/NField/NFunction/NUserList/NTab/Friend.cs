/*
 * Fills and maintains the friends tab of the field's user list from the local user's friend data.
 * ChangeTab builds one row per friend up to the configured friend limit. Insert adds a single
 * friend row when no row with that character number exists yet, and Remove drops a row once the
 * friend is gone from the friend data. All three work on the same user list control taken from the
 * field object, and each rewrites the count label as rows change. Rows are first set up as online,
 * then switched to offline visuals when the friend is offline.
 */
using ClientLogic.Table.NFlyweight.NLanguage;
using Logic.NConfig;
using Logic.NFeature;
using Logic.NFeature.NProperty;
using Logic.NPerform.NGame.NUser;
using Logic.NTable.NFlyweight.NCharacter;
using Logic.NTable.NFlyweight.NWorld;
using ETab = NGameObject.NControl.NUserList.UserListSet.ETab;
using Static = Logic.Static;

namespace NGameProcess.NField.NFunction.NUserList.NTab
{
    public class Friend : ITab
    {
        /// <summary>
        /// Appends friend rows to the list group and does not clear it first, so any rows already
        /// there count toward the limit and the label.
        /// </summary>
        public override void ChangeTab()
        {
            NGameObject.NControl.UserList userListField = NGameObject.NObject.Static.Instance.Field.UserList.Control;
            // The cap comes from the community config. The label is reset to zero over that cap
            // before any friend is read, so with a cap of 50 it shows 0/50 even when the friend
            // data is missing and the method returns early.
            userListField.UserListSet.MaxUserListCount = Logic.NConfig.Static.NLogic.Community.FriendsLimit;
            userListField.UserListSet.TextCounting.SetText(0 + "/" + userListField.UserListSet.MaxUserListCount.ToString(), false);
            var user = Logic.Static.Entity.User;
            var friendData = user.Friend;
            // The mini view request goes out only when friend data exists, once per tab change,
            // before rows are built from the locally held tree.
            if (null == friendData) return;
            CN_FriendMiniView.Send();
            ETab eTab = ETab.Friend;
            foreach (var tuple in friendData.Tree)
            {
                Logic.NFeature.NProperty.Friend.Info friendInfo = tuple.Value;
                Logic.NFeature.NProperty.Friend.FriendData friend = friendInfo.FriendData;
                // Entries whose FriendData is null are skipped and take no slot.
                if (null == friend) continue;
                // itemCount is the 1-based number the new row would get. With a cap of 50 and 50
                // rows already present it is 51, so the loop stops and no further friends are
                // shown.
                int itemCount = userListField.UserListSet.UserListGroup.ListItem.Count + 1;
                if (itemCount > userListField.UserListSet.MaxUserListCount) break;
                var uiListItem = userListField.UserListSet.UserListGroup.Add(new UIBase.NComponent.NList.ListItem(), false);
                NGameObject.NControl.NUserList.UserListItemSet userListItem = uiListItem as NGameObject.NControl.NUserList.UserListItemSet;
                userListItem.SelectUserData.CharNo = friend.CharNo;
                // Friend rows get handle 0, while the Info tab stores a row index here.
                userListItem.SelectUserData.Handle = 0;
                userListItem.SelectUserData.CharName = friend.Name;
                var job = Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container.SearchIndex(friend.JobIndex);
                ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight pair = job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
                // The row starts with online visuals and active info and whisper buttons, and the
                // offline branch below flips them.
                userListItem.SetJopSprite(pair.UserlistThumbnail.Value);
                userListItem.Connection(true, friend.Name);
                userListItem.BtnSelect.Handler = new NHandler.NControl.NUserList.NUserListItemSet.Select();
                // Each button handler receives the row itself as its return key, so a click can
                // reach the row's SelectUserData.
                userListItem.BtnSelect.SetReturnKey(userListItem);
                userListItem.SelectItem(eTab, false);
                userListItem.BtnOnlineUserInfo.Handler = new NHandler.NControl.NUserList.NUserListItemSet.OnlineUserInfo();
                userListItem.BtnOnlineUserInfo.SetReturnKey(userListItem);
                userListItem.BtnOnlineUserInfo.gameObject.SetActive(true);
                userListItem.OfflineUserInfoObject.SetActive(false);
                userListItem.BtnWhisper.Handler = new NHandler.NControl.NUserList.NUserListItemSet.Whisper();
                userListItem.BtnWhisper.SetReturnKey(userListItem);
                userListItem.BtnWhisper.gameObject.SetActive(true);
                userListItem.WhisperDisableObject.SetActive(false);
                // TabList is indexed by the tab enum value, so the friend sub-view is read from
                // the Friend position.
                var tabFriend = userListItem.TabList[(int)eTab] as NGameObject.NControl.NUserList.NUserListItemSet.TabFriend;
                string worldName = string.Empty;
                // The world name stays empty when the friend's world index is 0 or is not in the
                // world table. Otherwise it is the localized world name.
                if (0 != friend.WorldIndex)
                {
                    Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex(friend.WorldIndex);
                    if (null != world)
                    {
                        ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight worldData = world.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;
                        worldName = Language.Static.Instance.GetMessage(worldData.WorldName);
                    }
                }
                // The channel index is passed as text, and the logout time is passed whether or
                // not the friend is online.
                tabFriend.Connection(friend.Online, friend.ChannelIndex.ToString(), worldName, friend.LogoutTime);
                // Offline friends have their info and whisper buttons hidden, and the disabled
                // placeholders are shown in their place.
                if (false == friend.Online)
                {
                    userListItem.SetJopSprite(pair.UserlistThumbnail.Value);
                    userListItem.Connection(false, friend.Name);
                    userListItem.BtnOnlineUserInfo.gameObject.SetActive(false);
                    userListItem.OfflineUserInfoObject.SetActive(true);
                    userListItem.BtnWhisper.gameObject.SetActive(false);
                    userListItem.WhisperDisableObject.SetActive(true);
                }
                // The label is written after each row, so its final value is the last itemCount.
                // For example, it reads 3/50 after three rows are added to an empty list.
                userListField.UserListSet.TextCounting.SetText(itemCount.ToString() + "/" + userListField.UserListSet.MaxUserListCount.ToString(), false);
            }
        }

        /// <summary>
        /// Acts only while the friend tab is shown, and only after the friend has disappeared from
        /// the user's friend data. If Search still finds the character, the row is kept.
        /// </summary>
        public override void Remove(ulong charNo)
        {
            NGameObject.NObject.NField.NControl.UserList userListField = NGameObject.NObject.Static.Instance.Field.UserList;
            if (null == userListField) return;
            NGameObject.NControl.UserList control = userListField.Control;
            if (control.UserListSet.eTab != ETab.Friend) return;
            Logic.NFeature.NProperty.Friend.Info friend = Logic.Static.Entity.User.Friend.Search(charNo);
            if (null != friend) return;
            // Looks for the first row with the same character number.
            foreach (var item in control.UserListSet.UserListGroup.ListItem)
            {
                NGameObject.NControl.NUserList.UserListItemSet fiendListItem = null;
                fiendListItem = item.Item as NGameObject.NControl.NUserList.UserListItemSet;
                if (fiendListItem.SelectUserData.CharNo == charNo)
                {
                    // If the removed row is the one currently selected, its selection look is
                    // cleared and the set's selection is reset, so the row being destroyed does
                    // not stay selected.
                    if (fiendListItem.SelectUserData.CharNo == control.UserListSet.SelectUserData.CharNo)
                    {
                        fiendListItem.SelectItem(control.UserListSet.eTab, false);
                        control.UserListSet.InitSelectedItem();
                    }
                    // The GameObject is destroyed and the entry is dropped from the group. The
                    // loop exits at once because the collection it enumerates has just changed.
                    UnityEngine.Object.Destroy(fiendListItem.gameObject);
                    control.UserListSet.UserListGroup.ListItem.Remove(item);
                    break;
                }
            }
            // The label is recomputed from the actual row count whether or not a matching row was
            // found.
            int length = control.UserListSet.UserListGroup.ListItem.Count;
            control.UserListSet.TextCounting.SetText(length.ToString() + "/" + control.UserListSet.MaxUserListCount.ToString(), false);
        }

        /// <summary>
        /// Adds one friend row without rebuilding the list. Unlike Remove, it does not check which
        /// tab is shown.
        /// </summary>
        public void Insert(Logic.NFeature.NProperty.Friend.Info friendInfo)
        {
            var user = Logic.Static.Entity.User;
            var friendData = user.Friend;
            if (null == friendData) return;
            NGameObject.NControl.UserList userListField = NGameObject.NObject.Static.Instance.Field.UserList.Control;
            // If a row with the same character number is already present, the call does nothing,
            // so repeated calls for one friend add a single row.
            foreach(var item in userListField.UserListSet.UserListGroup.ListItem)
            {
                NGameObject.NControl.NUserList.UserListItemSet fiendListItem = item.Item as NGameObject.NControl.NUserList.UserListItemSet;
                if (fiendListItem.SelectUserData.CharNo == friendInfo.FriendData.CharNo) return;
            }
            // The mini view request is sent only after the friend is known not to be listed yet.
            CN_FriendMiniView.Send();
            ETab eTab = ETab.Friend;
            {
                Logic.NFeature.NProperty.Friend.FriendData friend = friendInfo.FriendData;
                if (null == friend) return;
                int itemCount = userListField.UserListSet.UserListGroup.ListItem.Count + 1;
                // When the list is already at its cap, the friend is silently not added.
                if (itemCount > userListField.UserListSet.MaxUserListCount) return ;
                var uiListItem = userListField.UserListSet.UserListGroup.Add(new UIBase.NComponent.NList.ListItem(), false);
                NGameObject.NControl.NUserList.UserListItemSet userListItem = uiListItem as NGameObject.NControl.NUserList.UserListItemSet;
                userListItem.SelectUserData.CharNo = friend.CharNo;
                userListItem.SelectUserData.Handle = 0;
                userListItem.SelectUserData.CharName = friend.Name;
                var job = Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container.SearchIndex(friend.JobIndex);

                var pair = job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
                // The row setup matches ChangeTab step for step, so rows added here look the same
                // as rows built when the tab opens.
                userListItem.SetJopSprite(pair.UserlistThumbnail.Value);
                userListItem.Connection(true, friend.Name);
                userListItem.BtnSelect.Handler = new NHandler.NControl.NUserList.NUserListItemSet.Select();
                userListItem.BtnSelect.SetReturnKey(userListItem);
                userListItem.SelectItem(eTab, false);
                userListItem.BtnOnlineUserInfo.Handler = new NHandler.NControl.NUserList.NUserListItemSet.OnlineUserInfo();
                userListItem.BtnOnlineUserInfo.SetReturnKey(userListItem);
                userListItem.BtnOnlineUserInfo.gameObject.SetActive(true);
                userListItem.OfflineUserInfoObject.SetActive(false);
                userListItem.BtnWhisper.Handler = new NHandler.NControl.NUserList.NUserListItemSet.Whisper();
                userListItem.BtnWhisper.SetReturnKey(userListItem);
                userListItem.BtnWhisper.gameObject.SetActive(true);
                userListItem.WhisperDisableObject.SetActive(false);
                var tabFriend = userListItem.TabList[(int)eTab] as NGameObject.NControl.NUserList.NUserListItemSet.TabFriend;
                string worldName = string.Empty;
                if (0 != friend.WorldIndex)
                {
                    Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex(friend.WorldIndex);
                    if (null != world)
                    {
                        ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight worldData = world.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;
                        worldName = Language.Static.Instance.GetMessage(worldData.WorldName);
                    }
                }
                tabFriend.Connection(friend.Online, friend.ChannelIndex.ToString(), worldName, friend.LogoutTime);
                if (false == friend.Online)
                {
                    userListItem.SetJopSprite(pair.UserlistThumbnail.Value);
                    userListItem.Connection(false, friend.Name);
                    userListItem.BtnOnlineUserInfo.gameObject.SetActive(false);
                    userListItem.OfflineUserInfoObject.SetActive(true);
                    userListItem.BtnWhisper.gameObject.SetActive(false);
                    userListItem.WhisperDisableObject.SetActive(true);
                }
                // The label shows the new count over the cap, for example 4/50 when the fourth row
                // is added.
                userListField.UserListSet.TextCounting.SetText(itemCount.ToString() + "/" + userListField.UserListSet.MaxUserListCount.ToString(), false);
            }
        }
    }
}
