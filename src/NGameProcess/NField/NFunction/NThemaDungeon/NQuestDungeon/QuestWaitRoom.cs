/*
 * Drives the quest dungeon wait room and its invite popup. Open starts loading the room and stores
 * it on the field with the room's settings. LoadComplete later reads those settings to wire every
 * button of both room layouts, pick the private or public layout, and show master or entry
 * controls. ChangeAutoHuntButton keeps the stored flag and all four auto hunt buttons in step. The
 * nested InvitePopup reaches the popup through the stored room. It rebuilds the candidate list on
 * each tab change, filtered by the current mode's minimum level and by world. Close closes the
 * control and unloads the room, freeing the slot for the next Open.
 */
namespace NGameProcess.NField.NFunction.NThemaDungeon.NQuestDungeon
{
    using System.Collections.Generic;
    using NWaitRoom = NGameProcess.NField.NHandler.NControl.NThemaDungeon.NQuestDungeon.NWaitRoom;
    using TabType = NGameObject.NControl.NThemaDungeon.NQuestDungeon.NQuestWaitRoom.InvitePopup.TabType;
    using InviteItem = NGameObject.NControl.NThemaDungeon.NQuestDungeon.NQuestWaitRoom.InviteItem;

    /// <summary>
    /// The quest dungeon's wait room (private or public, master or entry) and its invite popup.
    /// Field.QuestDungeonWaitRoom holds it.
    /// </summary>
    public static class QuestWaitRoom
    {
        public static void Open(bool isPrivateRoom, ulong masterCharNo, int userCount, bool autoHunt)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.QuestDungeonWaitRoom)
                return;

            // The settings are stored on the room object right after Load returns. LoadComplete
            // reads IsPrivateRoom, MasterCharNo, UserCount and AutoHunt from it.
            var room = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NThemaDungeon.NQuestDungeon.QuestWaitRoom>.Load(LoadComplete);
            field.QuestDungeonWaitRoom = room;
            room.IsPrivateRoom = isPrivateRoom;
            room.MasterCharNo = masterCharNo;
            room.UserCount = userCount;
            room.AutoHunt = autoHunt;
        }

        private static void LoadComplete(NGameObject.NObject.NField.NControl.NThemaDungeon.NQuestDungeon.QuestWaitRoom objectControl)
        {
            var control = objectControl.Control;
            // The mode comes from the user's current thema dungeon state, not from any value
            // passed to Open. Without a mode, the maximum user count shows 0.
            var mode = Mode();
            var dungeon = Logic.Static.Entity.User.ThemaDungeon.Flyweight;
            // With no dungeon or no quest dungeon entry, the room name is left blank.
            control.TextExpeditionName.SetText((null != dungeon && null != dungeon.QuestDungeon.Flyweight) ? ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(dungeon.QuestDungeon.Flyweight.DungeonName.Value) : string.Empty);
            control.TextUserCounting.SetText(objectControl.UserCount);
            control.TextMaxUserCounting.SetText((null != mode) ? mode.MaxUser.Value : 0);

            // The master and entry buttons of each room get their own handler instances, but share
            // handler types for invite, start, exit and auto hunt.
            control.Exit.ConfirmButton.Handler = new NWaitRoom.NExit.Confirm();
            control.Exit.CancelButton.Handler = new NWaitRoom.NExit.Cancel();
            var privateRoom = control.PrivateRoom;
            privateRoom.BtnRoomChange.Handler = new NWaitRoom.NPrivateRoom.RoomChange();
            privateRoom.BtnRoomChangeCancel.Handler = new NWaitRoom.NPrivateRoom.NRoomChange.RoomChangeCancel();
            privateRoom.BtnRoomChangeConfirm.Handler = new NWaitRoom.NPrivateRoom.NRoomChange.RoomChangeConfirm();
            privateRoom.BtnInvite.Handler = new NWaitRoom.Invite();
            privateRoom.BtnStart.Handler = new NWaitRoom.Start();
            privateRoom.BtnMasterExit.Handler = new NWaitRoom.Exit();
            privateRoom.BtnEntryExit.Handler = new NWaitRoom.Exit();
            privateRoom.BtnMasterAutoHunt.Handler = new NWaitRoom.ChangeAutoHunt();
            privateRoom.BtnEntryAutoHunt.Handler = new NWaitRoom.ChangeAutoHunt();
            var publicRoom = control.PublicRoom;
            publicRoom.BtnExtend.Handler = new NWaitRoom.NPublicRoom.Extend();
            publicRoom.BtnInvite.Handler = new NWaitRoom.Invite();
            publicRoom.BtnStart.Handler = new NWaitRoom.Start();
            publicRoom.BtnMasterExit.Handler = new NWaitRoom.Exit();
            publicRoom.BtnEntryExit.Handler = new NWaitRoom.Exit();
            publicRoom.BtnMasterAutoHunt.Handler = new NWaitRoom.ChangeAutoHunt();
            publicRoom.BtnEntryAutoHunt.Handler = new NWaitRoom.ChangeAutoHunt();
            control.InvitePopup.Tab.SetHandler(new NWaitRoom.NInvitePopup.ChangeTab());
            control.InvitePopup.CloseButton.Handler = new NWaitRoom.NInvitePopup.Close();
            control.InvitePopup.AllInviteEnableButton.Handler = new NWaitRoom.NInvitePopup.InviteAll();
            // The invite popup starts hidden; InvitePopup.Open shows it and fills the first tab.
            control.InvitePopup.gameObject.SetActive(false);

            // The player counts as master when their character number equals the room's master
            // number. That flag decides which controls the chosen layout opens with.
            bool master = Logic.Static.Entity.User.Property.Player.CharNo == objectControl.MasterCharNo;
            if (objectControl.IsPrivateRoom)
                control.OpenPrivateRoom(master);
            else
                control.OpenPublicRoom(true, master);
            // The flag stored by Open is applied through the same helper that later changes it.
            ChangeAutoHuntButton(objectControl.AutoHunt);
        }

        public static void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.QuestDungeonWaitRoom)
                return;

            // The control is closed only when it exists. The room is then unloaded and the slot
            // cleared, so Open can create a new one.
            if (null != field.QuestDungeonWaitRoom.Control)
                field.QuestDungeonWaitRoom.Control.Close();
            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NThemaDungeon.NQuestDungeon.QuestWaitRoom>.Unload(field.QuestDungeonWaitRoom);
            field.QuestDungeonWaitRoom = null;
        }

        /// <summary>
        /// The auto hunt buttons of both rooms show whether the room hunts automatically.
        /// </summary>
        public static void ChangeAutoHuntButton(bool autoHunt)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.QuestDungeonWaitRoom)
                return;

            // The flag is stored before the control check, so a value set while Control is still
            // null stays on the room, where LoadComplete reads it.
            field.QuestDungeonWaitRoom.AutoHunt = autoHunt;
            var control = field.QuestDungeonWaitRoom.Control;
            if (null == control)
                return;
            // Buttons in both layouts are set, not only the shown one, so a layout opened later
            // already matches.
            control.PrivateRoom.BtnMasterAutoHunt.SetState(autoHunt, true);
            control.PrivateRoom.BtnEntryAutoHunt.SetState(autoHunt, true);
            control.PublicRoom.BtnMasterAutoHunt.SetState(autoHunt, true);
            control.PublicRoom.BtnEntryAutoHunt.SetState(autoHunt, true);
        }

        // The mode of the dungeon the player is in, or null.
        private static Logic.NTable.NFlyweight.NThemaDungeon.QuestDungeon.ModeElement Mode()
        {
            // The lookup uses the user's ModeIndex. Missing flyweights skip it, and a missing key
            // leaves mode null, which callers treat as "no mode".
            var themaDungeon = Logic.Static.Entity.User.ThemaDungeon;
            Logic.NTable.NFlyweight.NThemaDungeon.QuestDungeon.ModeElement mode = null;
            if (null != themaDungeon.Flyweight && null != themaDungeon.Flyweight.QuestDungeon.Flyweight)
                themaDungeon.Flyweight.QuestDungeon.Flyweight.ModeTree.TryGetValue(themaDungeon.ModeIndex, out mode);
            return mode;
        }

        /// <summary>
        /// Lists the online friends or guild members at or above the mode's level who stand in a
        /// field ("MultiField" world, or none), each with an invite button.
        /// </summary>
        public static class InvitePopup
        {
            /// <summary>
            /// Nothing happens while the room or its control is missing; otherwise the popup is
            /// shown and the tab is filled.
            /// </summary>
            public static void Open(TabType tab)
            {
                var popup = Popup();
                if (null == popup)
                    return;

                popup.gameObject.SetActive(true);
                ChangeTab(tab);
            }

            public static void Close()
            {
                var popup = Popup();
                if (null == popup)
                    return;

                popup.ListInvite.RemoveAll();
                // Resetting to None matters because ChangeTab ignores a request for the tab
                // already set. Without this reset, reopening on the same tab would leave the list
                // empty.
                popup.ETabType = TabType.None;
                popup.gameObject.SetActive(false);
            }

            public static void ChangeTab(TabType tab)
            {
                var popup = Popup();
                // Asking for the tab already shown is ignored, so the list is not rebuilt.
                if (null == popup || tab == popup.ETabType)
                    return;

                // Old rows are cleared before refilling, so switching tabs never mixes friends and
                // guild members.
                popup.ListInvite.RemoveAll();
                popup.ETabType = tab;
                popup.Tab.Change((int)tab);

                var mode = Mode();
                // No mode gives a minimum of 0, which lets every level through. int.MaxValue makes
                // the upper bound reject nobody.
                int minLevel = (null != mode) ? mode.MinLevel.Value : 0;
                int maxLevel = int.MaxValue;
                var user = Logic.Static.Entity.User;
                // count counts only the rows Add accepted, while max is the tab's limit. A guild
                // tab for a player without a guild, or the None tab, adds no rows and shows "0 /
                // 0".
                int count = 0;
                int max = 0;
                if (TabType.Friend == tab)
                {
                    max = Logic.NConfig.Static.NLogic.Community.FriendsLimit;
                    foreach (var friend in user.Friend.Tree.Values)
                    {
                        var data = friend.FriendData;
                        // Friends without data, offline friends and the player's own entry are
                        // skipped.
                        if (null == data || false == data.Online || data.CharNo == user.Property.Player.CharNo)
                            continue;
                        // Friend rows pass guild number 0, which Add uses to give them the friend
                        // invite handler.
                        if (Add(popup, minLevel, maxLevel, data.Level, data.WorldIndex, data.JobIndex, 0, data.CharNo, data.Name))
                            ++count;
                    }
                }
                else if (TabType.Guild == tab && null != user.Property.Guilder.Guild)
                {
                    var guild = user.Property.Guilder.Guild;
                    max = guild.guilderMaxCount;
                    foreach (var guilder in guild.GuilderTree.Values)
                    {
                        // Guild members who are offline, have no view data, or are the player are
                        // skipped.
                        if (false == guilder.online || null == guilder.viewData || guilder.charNo == user.Property.Player.CharNo)
                            continue;
                        if (Add(popup, minLevel, maxLevel, guilder.viewData.level.Level.Index.Value, guilder.viewData.worldIndex, guilder.viewData.job.Index.Value, guild.GuildNo, guilder.charNo, guilder.viewData.charName))
                            ++count;
                    }
                }

                popup.InviteCount = count;
                popup.TextCounting.SetText(string.Format("{0} / {1}", count, max));
                // The enabled invite-all button shows only with at least one row; the disabled one
                // shows when the list is empty.
                popup.AllInviteEnableButton.gameObject.SetActive(0 < count);
                popup.AllInviteDisableButton.SetActive(0 == count);
                popup.ListInvite.ResetPosition();
            }

            private static bool Add(NGameObject.NControl.NThemaDungeon.NQuestDungeon.NQuestWaitRoom.InvitePopup popup, int minLevel, int maxLevel, int level, int worldIndex, int jobIndex, ulong guildNo, ulong charNo, string charName)
            {
                // The level window is inclusive. With a minimum of 30, level 29 is rejected and
                // level 30 is kept.
                if (level < minLevel || maxLevel < level)
                    return false;
                // World index 0 skips the world check. Any other index passes only when that world
                // exists and its emigrater type is "MultiField".
                if (0 != worldIndex)
                {
                    var world = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex(worldIndex);
                    if (null == world || false == world.Emigrater.Type.Type.Equals("MultiField"))
                        return false;
                }

                var invite = popup.ListInvite.Add(new UIBase.NComponent.NList.ListItem(), true) as InviteItem;
                invite.guildNo = guildNo;
                invite.charNo = charNo;
                invite.charName = charName;
                var job = Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container.SearchIndex(jobIndex);
                // The job icon is set only when the job entry's pair is a client job flyweight;
                // otherwise the sprite is left as it was.
                var clientJob = (null != job) ? job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight : null;
                if (null != clientJob)
                    invite.JopIcon.SetSprite(clientJob.UserlistThumbnail.Value);
                invite.TextLevel.SetText(level.ToString());
                invite.TextName.SetText(charName);
                invite.BtnInviteEnable.gameObject.SetActive(true);
                invite.BtnInviteDisable.SetActive(false);
                // Guild number 0 marks a friend row; any other value sends a guild invite carrying
                // that guild number.
                if (0 == guildNo)
                    invite.BtnInviteEnable.Handler = new NWaitRoom.NInvitePopup.InviteFriend(charNo, charName);
                else
                    invite.BtnInviteEnable.Handler = new NWaitRoom.NInvitePopup.InviteGuilder(guildNo, charNo, charName);
                invite.BtnInviteEnable.SetReturnKey(invite);
                return true;
            }

            private static NGameObject.NControl.NThemaDungeon.NQuestDungeon.NQuestWaitRoom.InvitePopup Popup()
            {
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                // Every popup method starts here and stops on null, so none of them touch the
                // popup before the room's control exists.
                if (null == field.QuestDungeonWaitRoom || null == field.QuestDungeonWaitRoom.Control)
                    return null;
                return field.QuestDungeonWaitRoom.Control.InvitePopup;
            }
        }
    }
}
