/*
 * Turns guild events raised by the game logic through the IGameGuild interface into client-side
 * effects: refreshed guild, ranking and buff views, loaded or unloaded popups, and system
 * messages. Most announcements follow one pattern: look up the same code in the SystemMessage
 * table (which supplies the display type) and the Language table (which supplies a text template),
 * format the template with one value, pass it to SystemMessage.Notify, and often also add it to
 * chat. All state lives on the shared NObject.Static.Instance.Field object. A popup stored there
 * is set back to null after it is unloaded. Its NotifyOfflineChangeLeader value links
 * OnChangeLeader to a later OnReadOfflineView. The guardian window is created in OnReadGuardian,
 * filled in by a LoadCompleteGuildGuardian overload, and redrawn by OnUpdateGuardian.
 */
using System;
using System.Collections.Generic;

using Swift.Infra;

using UnityEngine;


using NGameObject;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NChat;
using NGameProcess.NField.NFunction.NResource.NUI;

using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;     

using NObject = NGameObject.NObject;
using NUI = NGameProcess.NField.NFunction.NUI;
using Guild = NGameProcess.NField.NFunction.Guild;
using GuildSimplePopup = NGameProcess.NField.NFunction.GuildSimplePopup;
using Ranking = NGameProcess.NField.NFunction.Ranking;
using Chat = NGameProcess.NField.NFunction.NChat.Chat;

namespace NGameProcess.NField.NHandler.NSwift
{
    /// <summary>
    /// The class holds no fields of its own, so any instance behaves the same; every handler works
    /// through static singletons and the shared field object.
    /// </summary>
    internal class GameGuild : Logic.NEvent.IGameGuild
    {
        public GameGuild()
        {

        }

        /// <summary>
        /// Runs when guild info arrives. It resets an open guild menu, moves the player into the
        /// guild agit if the agit is open but not yet entered, and reloads the player's name tag so
        /// it shows the current guild.
        /// </summary>
        public void OnInfo()
        {
            // The menu is rebuilt only when it is loaded; closing the on-screen keyboard first
            // keeps it from staying attached to an input field that is about to be rebuilt.
            if (NObject.Static.Instance.Field.GuildMenu != null)
            {
                NGameProcess.NStatic.Keyboard.Close();
                Guild.InitializeGuildMenu();
            }

            var guildAgit = NObject.Static.Instance.Field.GuildAgit;
            // TryEnter is attempted only in the open-but-not-entered state, so repeated info
            // events after entering do not re-trigger entry.
            if (guildAgit.IsOpen && !guildAgit.IsEnter)
            {
                NObject.Static.Instance.Field.GuildAgit.TryEnter();
            }

            var objectField = NObject.Static.Instance.Field;

            // The name tag is reloaded only when a player character exists on the field.
            if (objectField.PC != null)
                NameTag.LoadDefault(objectField.PC);
        }

        /// <summary>
        /// Does the same menu, agit and name-tag refresh as OnInfo, then announces the join.
        /// </summary>
        public void OnJoin()
        {
            if (NObject.Static.Instance.Field.GuildMenu != null)
            {
                NGameProcess.NStatic.Keyboard.Close();
                Guild.InitializeGuildMenu();
            }

            var guildAgit = NObject.Static.Instance.Field.GuildAgit;
            if (guildAgit.IsOpen && !guildAgit.IsEnter)
            {
                NObject.Static.Instance.Field.GuildAgit.TryEnter();
            }

            var objectField = NObject.Static.Instance.Field;

            if (objectField.PC != null)
                NameTag.LoadDefault(objectField.PC);

            // The announcement's guild name is read from the logic-side guild the user now belongs
            // to, not passed in as an argument.
            var guild = Logic.Static.Entity.User.Property.Guilder.Guild;
            var flyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Guild_Join");
            var flyweightLanguage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Guild_Join");
            string message = string.Format(flyweightLanguage.Msg.Value, guild.guildName);
            NUI.SystemMessage.Notify(message, flyweight.MessageType.Flyweight);
            Chat.AddSystem(message);
		}

        /// <summary>
        /// Runs when the guild is disbanded; guildName comes from the caller because the logic-side
        /// guild may no longer hold it.
        /// </summary>
        public void OnDestroy(string guildName)
        {
            if (NObject.Static.Instance.Field.GuildMenu != null)
            {
                var guildControl = NObject.Static.Instance.Field.GuildMenu.Control;
                // Both the search and info groups are cleared before InitializeGuildMenu, so no
                // stale member or search data survives the reset; OnExit clears only the search
                // group.
                guildControl.SearchGroup.Clear();
                guildControl.InfoGroup.Clear();
                NGameProcess.NStatic.Keyboard.Close();
                Guild.InitializeGuildMenu();
            }

            // The name tag is reloaded so the guild name disappears from the player's tag.
            var objectField = NObject.Static.Instance.Field;
            NameTag.LoadDefault(objectField.PC);

            var flyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Guild_Destroy");
            var flyweightLanguage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Guild_Destroy");
            string message = string.Format(flyweightLanguage.Msg.Value, guildName);
            NUI.SystemMessage.Notify(message, flyweight.MessageType.Flyweight);
            Chat.AddSystem(message);
        }

		/// <summary>
		/// Runs when a member is added. The info and member list are refreshed at once, and the
		/// newcomer's offline view is requested only while the info group is visible on screen.
		/// </summary>
		public void OnInsert(Logic.NFeature.Guild.Guilder guilder)
		{
            Guild.RefreshGuildInfo();
            Guild.RefreshGuilderList();

            var guildMenu = NObject.Static.Instance.Field.GuildMenu;
            if (guildMenu != null && guildMenu.Control.InfoGroup.gameObject.activeInHierarchy)
            {
                // The reply arrives as OnReadOfflineView, which fills in this member's list
                // entries.
                Logic.NPerform.NGame.NGuild.QA_ReadOfflineView.Send(guilder.charNo);
            }
		}
            
        /// <summary>
        /// Runs when a member is removed; it only refreshes the summary and member list, with no
        /// message.
        /// </summary>
        public void OnRemove()
        {
            Guild.RefreshGuildInfo();
            Guild.RefreshGuilderList();
        }

        /// <summary>
        /// Runs when the player leaves a guild. It resets the search group and the menu, reloads
        /// the name tag and announces the exit with the given guild name.
        /// </summary>
        public void OnExit(string guildName)
        {
            if (NObject.Static.Instance.Field.GuildMenu != null)
            {
                var guildControl = NObject.Static.Instance.Field.GuildMenu.Control;
                guildControl.SearchGroup.Clear();
                NGameProcess.NStatic.Keyboard.Close();
                Guild.InitializeGuildMenu();
            }

            var objectField = NObject.Static.Instance.Field;
            NameTag.LoadDefault(objectField.PC);

            var flyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Guild_Exit");
            var flyweightLanguage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Guild_Exit");
            string message = string.Format(flyweightLanguage.Msg.Value, guildName);
            NUI.SystemMessage.Notify(message, flyweight.MessageType.Flyweight);
            Chat.AddSystem(message);
        }
                
        /// <summary>
        /// Runs when leadership moves. It refreshes every view that shows the leader and closes the
        /// management and edit popups, which may no longer match the player's rights. It then
        /// announces the new leader, either now or after the leader's view data has been fetched.
        /// </summary>
        public void OnChangeLeader(Logic.NFeature.Guild.Guilder leader)
		{
            Guild.RefreshGuildMasterName();
            Guild.RefreshGuildInfo();
            Guild.RefreshGuilderList();

            var objectField = NObject.Static.Instance.Field;
            // Each popup is unloaded and its field reset to null, so a later open creates a fresh
            // one and null checks elsewhere stay accurate.
            if (NObject.Static.Instance.Field.GuildManagePopup !=  null)
            {
                Loader<GuildManagePopup>.Unload(objectField.GuildManagePopup);
                objectField.GuildManagePopup = null;
            }
            if (NObject.Static.Instance.Field.GuildEditPopup != null)
            {
                Loader<GuildEditPopup>.Unload(objectField.GuildEditPopup);
                objectField.GuildEditPopup = null;
            }
            
            // With view data at hand, the name can be shown at once. Here the text comes from
            // Language.GetMessage rather than from a container entry's Msg.
            if (leader.viewData != null)
            {
                var flyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Guild_ChangeLeader");
                var language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Guild_ChangeLeader");
                var message = string.Format(language, leader.viewData.charName);

                NUI.SystemMessage.Notify(message, flyweight.MessageType.Flyweight);
                Chat.AddSystem(message);
            }
            else
            {
                // Without view data, the leader's charNo is stored so that OnReadOfflineView can
                // recognise the reply and show the message then.
                objectField.Guild.NotifyOfflineChangeLeader = leader.charNo;

                Logic.NPerform.NGame.NGuild.QA_ReadOfflineView.Send(leader.charNo);
            }
        }

		/// <summary>
		/// Runs when the online member list changes; only the member list is redrawn.
		/// </summary>
		public void OnOnlineList()
		{
            Guild.RefreshGuilderList();
        }

		/// <summary>
		/// Runs when join requests are read. It refreshes the summary and leader name and sets the
		/// new-mark on the guild menu button.
		/// </summary>
		public void OnReadJoin()
		{
            Guild.RefreshGuildInfo();
            Guild.RefreshGuildMasterName();

            var objectField = NObject.Static.Instance.Field;
            NUI.Menu.SetNewMark(NGameObject.NControl.Menu.EType.Guild, true);
        }
		
		/// <summary>
		/// Each joiner's view data fills one row of the join list, keyed by charNo.
		/// </summary>
		public void OnReadJoinView(Logic.NFeature.Guild.Joiner joiner)
		{
            Guild.RefreshJoinListItem(joiner.charNo, joiner.viewData);
        }

		public void OnReadNoticeView(Logic.NFeature.Guild.Notice notice)
		{
            Guild.RefreshNoticeListItem(notice.noticeNo, notice.viewData);
		}

        /// <summary>
        /// Fills one attendance row keyed by attendanceNo; the Attendacne spelling is the logic
        /// type's own name.
        /// </summary>
        public void OnReadAttendanceView(Logic.NFeature.Guild.AttendacneGuilder attendance)
        {
            Guild.RefreshAttendanceListItem(attendance.attendanceNo, attendance.viewData);
        }
        
		/// <summary>
		/// An edited notice is redrawn in place, while OnAddNotice passes Refresh_Add to the same
		/// method for a new one.
		/// </summary>
		public void OnReWriteNotice(Logic.NFeature.Guild.Notice notice)
		{
            Guild.RefreshNoticeListItem( notice, Logic.NEvent.RefreshNoticeType.Refresh_ReWrite);
        }

		/// <summary>
		/// The deleted noticeNo is not used; the whole notice board is rebuilt instead.
		/// </summary>
		public void OnDeleteNotice(long noticeNo)
		{
            Guild.RefreshNoticeBoardList();
        }

        public void OnAddNotice(Logic.NFeature.Guild.Notice notice)
        {
            Guild.RefreshNoticeListItem(notice, Logic.NEvent.RefreshNoticeType.Refresh_Add);
        }

        /// <summary>
        /// A new attendance entry rebuilds the whole attendance list rather than adding one row.
        /// </summary>
        public void OnAddAttendance(Logic.NFeature.Guild.AttendacneGuilder attendance)
        {
            Guild.RefreshAttendanceList();
        }

        public void OnGetAttendanceReward()
        {
            Guild.DisableAttendanceGetRewardButton();
        }
                

		/// <summary>
		/// Reply to QA_ReadOfflineView. It updates the leader name and this member's rows in the
		/// member and join lists, redraws the guild ranking if it is complete, and shows a delayed
		/// leader-change message if one is pending.
		/// </summary>
		public void OnReadOfflineView(Logic.NFeature.Guild.Guilder guilder)
		{
            Guild.RefreshGuildMasterName();

            Guild.RefreshGuilderListItem(guilder);
            Guild.RefreshJoinListItem(guilder.charNo, guilder.viewData);

            // Ranking is redrawn only when every entry in GuildRanking has data; a single null
            // value cancels the redraw. An empty ranking leaves bRanking true, so the redraw still
            // runs.
            bool bRanking = true;
            var ranking = Logic.NFeature.NProperty.Ranking.GetRanking();
            foreach (var rankingGuild in ranking.GuildRanking)
            {
                var rankingGuildData = rankingGuild.Value;
                if (rankingGuildData == null)
                    bRanking = false;
            }
            if (bRanking)
            {
                Ranking.ReSetScrollView();
                Ranking.SortGuildData();
                // After a reset and sort, the guild scroll view is rebuilt starting at index 0.
                Ranking.SetGuildScrollView(0);
            }
                
            var objectField = NObject.Static.Instance.Field;
            // Only a reply for the charNo stored by OnChangeLeader shows the message. For example,
            // if 1234 was stored and this guilder's charNo is 1234, the message is shown; any
            // other member's reply skips it.
            if (objectField.Guild.NotifyOfflineChangeLeader == guilder.charNo)
            {
                // The value is reset to 0 before the message is built, so a second reply for the
                // same member does not repeat it.
                objectField.Guild.NotifyOfflineChangeLeader = 0;                
                var flyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Guild_ChangeLeader");
                var language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Guild_ChangeLeader");
                var message = string.Format(language, guilder.viewData.charName);
                // Unlike the immediate path in OnChangeLeader, this delayed message goes only to
                // the system message display, not to chat.
                NUI.SystemMessage.Notify(message, flyweight.MessageType.Flyweight);
            }
		}

        /// <summary>
        /// Online and offline changes both rebuild the whole member list; the guilder argument is
        /// not used.
        /// </summary>
        public void OnOffline(Logic.NFeature.Guild.Guilder guilder)
        {
            Guild.RefreshGuilderList();
        }

        public void OnOnline(Logic.NFeature.Guild.Guilder guilder)
        {
            Guild.RefreshGuilderList();
        }
        
		/// <summary>
		/// Searches by name, by number, by recommendation and by ranking all render into the same
		/// search list, so the latest reply replaces whatever is shown.
		/// </summary>
		public void OnSearchName(List<Logic.NFeature.Guild.SearchInfo> list)
		{
            Guild.RefreshSearchList(list);
        }

		public void OnSearchNo(List<Logic.NFeature.Guild.SearchInfo> list)
		{
            Guild.RefreshSearchList(list);
        }

		public void OnSearchRecommend(List<Logic.NFeature.Guild.SearchInfo> list)
		{
            Guild.RefreshSearchList(list);
        }

		public void OnReadNotice()
		{
            Guild.RefreshNoticeBoardList();
        }

        public void OnReadAttendance()
        {
            Guild.RefreshAttendanceList();
        }

        public void OnSearchRanking(List<Logic.NFeature.Guild.SearchInfo> list)
        {
            Guild.RefreshSearchList(list);
        }

        //길드 초대시 보여지는 메시지
		public void OnInvite(string accepterName)
		{
			// Confirms to the sender that an invitation went to accepterName; the overload below
			// handles an invitation received.
			var flyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Guild_SendInviteMessage");
			var flyweightLanguage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Guild_SendInviteMessage");
			string message = string.Format(flyweightLanguage.Msg.Value, accepterName);
			NUI.SystemMessage.Notify(message, flyweight.MessageType.Flyweight);
			Chat.AddSystem(message);
		}

		/// <summary>
		/// Handles an invitation received. It notifies with the guild name and records the invite
		/// in chat so the player can answer it there.
		/// </summary>
		public void OnInvite(ulong guildNo, string guildName, int guildMaxCount, ulong requesterCharNo, string requesterCharName)
		{
			var flyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("UIChat_InviteGuild");
			var flyweightLanguage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("UIChat_InviteGuild");
			string message = string.Format(flyweightLanguage.Msg.Value, guildName);
			NUI.SystemMessage.Notify(message, flyweight.MessageType.Flyweight);

			// Any invite already stored for this guildNo is removed before adding, so a repeated
			// invite from the same guild replaces the old entry.
			Chat.GuildInviteRemove(guildNo);
            Chat.AddGuildInvite(guildNo, guildName, guildMaxCount, requesterCharNo, requesterCharName);
		}
		
		/// <summary>
		/// Deliberately has no effect for this event.
		/// </summary>
		public void OnEmpty()
		{
        }

        /// <summary>
        /// Runs after a join request is sent. It refreshes the search buttons, then announces the
        /// request using the guild name from the matching search row.
        /// </summary>
        public void OnRequestJoin()
        {

            Guild.RefreshSearchListButtons();

            var objectField = NObject.Static.Instance.Field;
            // There is no message when the guild menu is not loaded or its search group is hidden,
            // because the guild name is taken from the visible list.
            if (objectField.GuildMenu == null)
                return;

            var searchGroup = objectField.GuildMenu.Control.SearchGroup;
            if (searchGroup.gameObject.activeInHierarchy == false)
                return;

            // Each row is cast to SearchListItem and compared with the logic's JoiningGuildNo; the
            // loop stops at the first match, and if no row matches, nothing is announced.
            foreach (var gui in searchGroup.SearchList.ListItem)
            {
                var searchListItem = (gui.Item as NGameObject.NControl.NGuildMenu.SearchListItem);
                if (searchListItem.SearchInfo.guildNo == Logic.Static.Entity.User.Property.Guilder.JoiningGuildNo)
                {
                    var flyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Guild_RequestJoin");
                    var flyweightLanguage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Guild_RequestJoin");
                    string message = string.Format(flyweightLanguage.Msg.Value, searchListItem.SearchInfo.guildName);
                    NUI.SystemMessage.Notify(message, flyweight.MessageType.Flyweight);
                    Chat.AddSystem(message);
                    break;
                }
            }
        }

		/// <summary>
		/// Runs after the player accepts a join request. The join list and summary are refreshed
		/// and the accepted name is announced, but not added to chat.
		/// </summary>
		public void OnAcceptJoin(string charName)
		{
            Guild.RefreshJoinerList();
            Guild.RefreshGuildInfo();

            var flyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Guild_AcceptJoin");
            var flyweightLanguage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Guild_AcceptJoin");
            string message = string.Format(flyweightLanguage.Msg.Value, charName);
            NUI.SystemMessage.Notify(message, flyweight.MessageType.Flyweight);
        }

		/// <summary>
		/// Same flow as OnAcceptJoin for a rejected request, with its own message code.
		/// </summary>
		public void OnDeleteJoin(string charName)
		{
            Guild.RefreshJoinerList();
            Guild.RefreshGuildInfo();

            var flyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Guild_DeleteJoin");
            var flyweightLanguage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Guild_DeleteJoin");
            string message = string.Format(flyweightLanguage.Msg.Value, charName);
            NUI.SystemMessage.Notify(message, flyweight.MessageType.Flyweight);
        }

		/// <summary>
		/// The success message uses the template text unformatted because it has no value to
		/// insert; OnChangeMark does the view refresh separately.
		/// </summary>
		public void OnChangeMarkSuccess()
		{
            var flyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Guild_ChangeMark");
            var flyweightLanguage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Guild_ChangeMark");
            NUI.SystemMessage.Notify(flyweightLanguage.Msg.Value, flyweight.MessageType.Flyweight);
        }

        /// <summary>
        /// Reloads the name tag because the mark shown beside the player's name may have changed.
        /// </summary>
        public void OnChangeMark()
        {
            Guild.RefreshGuildInfo();

            var objectField = NObject.Static.Instance.Field;
            NameTag.LoadDefault(objectField.PC);
        }

		/// <summary>
		/// Builds the message for a change to the guild's join conditions. The joinable on/off
		/// types insert a state text into a shared template; the level and restriction types show
		/// their own text as it is.
		/// </summary>
		public void OnChangeCondition(Logic.NEvent.GuildConditionType conditionType)
		{
			// Any conditionType not handled below keeps the code "None" for both lookups.
			string condition = "None";
			string conditionState = "None";
			bool bCondition = true;

			string stateMessage = string.Empty;

			// Joinable_FALSE and Joinable_TRUE share one template and differ only in
			// conditionState; bCondition stays true so the two-step format below is used.
			if (conditionType == Logic.NEvent.GuildConditionType.Joinable_FALSE)
			{
				condition = "Guild_ChangeCondition_Joinable";
				conditionState = "Guild_ChangeCondition_Joinable_False";
			}
			else if (conditionType == Logic.NEvent.GuildConditionType.Joinable_TRUE)
			{
				condition = "Guild_ChangeCondition_Joinable";
				conditionState = "Guild_ChangeCondition_Joinable_True";
			}
			else if (conditionType == Logic.NEvent.GuildConditionType.JoinLevel)
			{
				condition = "Guild_ChangeCondition_Level";
				bCondition = false;
			}
			else if (conditionType == Logic.NEvent.GuildConditionType.Joinable_Restrict)
			{
				condition = "Guild_ChangeCondition_NotRestrict";
				bCondition = false;
			}

			var flyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode(condition);
			var flyweightLanguage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(condition);

			// For JoinLevel and Joinable_Restrict the template text is shown as is, with no state
			// inserted.
			if (bCondition == false)
			{
				stateMessage = flyweightLanguage.Msg.Value;
			}
			else
			{
				// For example, Joinable_TRUE looks up the "Guild_ChangeCondition_Joinable"
				// template and places the text stored under "Guild_ChangeCondition_Joinable_True"
				// into its {0}.
				var message = flyweightLanguage.Msg.Value;
				var flyweightCondition = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(conditionState);
				stateMessage = flyweightCondition.Msg.Value;
				stateMessage = string.Format(message, stateMessage);
			}

			NUI.SystemMessage.Notify(stateMessage, flyweight.MessageType.Flyweight);
		}

		public void OnChangeDescriptionSuccess()
		{
			var flyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Guild_ChangeDescription");
			var flyweightLanguage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Guild_ChangeDescription");
			NUI.SystemMessage.Notify(flyweightLanguage.Msg.Value, flyweight.MessageType.Flyweight);
		}
		
        /// <summary>
        /// A description change sets the guild menu's new-mark and refreshes the summary; the
        /// success message is shown separately by OnChangeDescriptionSuccess.
        /// </summary>
        public void OnChangeDescription()
		{
            var objectField = NObject.Static.Instance.Field;
            NUI.Menu.SetNewMark(NGameObject.NControl.Menu.EType.Guild, true);

            Guild.RefreshGuildInfo();
        }

        /// <summary>
        /// A member's level appears in both the member list and the join list, so both rows are
        /// redrawn from the same view data.
        /// </summary>
        public void OnChangeGuilderLevel(Logic.NFeature.Guild.Guilder guilder)
        {
            Guild.RefreshGuilderListItem(guilder);
            Guild.RefreshJoinListItem(guilder.charNo, guilder.viewData);
        }

        /// <summary>
        /// Clearing the pending join only changes which search buttons are available.
        /// </summary>
        public void OnClearGuildJoining()
        {
            Guild.RefreshSearchListButtons();
        }

        /// <summary>
        /// Logs each sealer's charNo, place and rewarded flag with its list index before the seal
        /// contents are initialised from the same list.
        /// </summary>
        public void OnReadSeal(List<Logic.NFeature.Guild.Sealer> list)
        {
            Debug.Log("OnReadSeal");
            for(int i=0;i<list.Count;i++)
            {
                Debug.Log(string.Format("OnReadSeal[{0}] = {1}, {2}, {3}", i, list[i].charNo, list[i].place, list[i].rewarded));
            }

            Guild.InitializeContentsSeal(list);
        }

        /// <summary>
        /// Fills the seal view for one character from the values the logic supplies.
        /// </summary>
        public void OnReadSealView(ulong charNo, string charName, int job, int level)
        {
            Debug.Log(string.Format("OnReadSealView,,{0}, {1}, {2}, {3}", charNo, charName, job, level));            
            Guild.RefreshSealView(charNo, charName, job, level);
        }

        public void OnUpdateSeal(List<Logic.NFeature.Guild.Sealer> list)
        {
            Debug.Log("OnUpdateSeal");

            Guild.RefreshSealList(list);
        }

        public void OnCompleteSeal()
        {
            Debug.Log("OnCompleteSeal");
        }

        /// <summary>
        /// The away case of agit entry simply retries TryEnter on the agit object.
        /// </summary>
        public void OnEnterAgitAway()
        {
            NObject.Static.Instance.Field.GuildAgit.TryEnter();
        }

		/// <summary>
		/// Opens the agit state for the given place on the connected channel if it is not open yet.
		/// When channelAway is false, it also enters: it closes the enter popup, marks the agit as
		/// entered and warps to the place.
		/// </summary>
		public void OnEnterAgit(bool channelAway, Logic.NTable.NFlyweight.NWorld.Place.Flyweight place)
		{
            var guildAgit = NObject.Static.Instance.Field.GuildAgit;
            if (guildAgit.IsOpen == false)
            {
                // The agit is opened with the place's table index and the infra index of the
                // channel the game server is connected to.
                NObject.Static.Instance.Field.GuildAgit.Open(place.Index.Value, Logic.Static.Entity.GameServer.ConnectedChannel.InfraIndex);
			}

			// When channelAway is true, only the open state is set; entering is left to a later
			// TryEnter, as in OnEnterAgitAway.
			if (channelAway == false)
			{
                if (NObject.Static.Instance.Field.GuildAgitEnterPopup != null)
                {
                    var objectField = NObject.Static.Instance.Field;
                    Loader<GuildAgitEnterPopup>.Unload(objectField.GuildAgitEnterPopup);
                    objectField.GuildAgitEnterPopup = null;
                }
                    
                // SetEnter comes before the warp, so the agit already counts as entered while the
                // new place loads.
                guildAgit.SetEnter();
                NObject.Static.Instance.Field.WarpLoader.Load(place);
            }
		}

		public void OnLeaveAgit()
		{
            // Leaving closes the agit state; the warp back is done by OnLeaveAgitAway.
            NObject.Static.Instance.Field.GuildAgit.Close();
		}

		/// <summary>
		/// Warps to the player's last recorded position, passing its world, terrain index, offset
		/// and direction.
		/// </summary>
		public void OnLeaveAgitAway()
		{
            var position = Logic.Static.Entity.User.Property.Player.LastPosition;
            NObject.Static.Instance.Field.WarpLoader.Load(position.WorldFlyweight, position.TerrainIndex, position.TerrainOffset, position.Direction, true, true);
		}

		/// <summary>
		/// Opens the guardian window for the given level. Nothing happens if the level has no
		/// Guardian table entry or the window is already loaded, so a repeated read never loads a
		/// second copy.
		/// </summary>
		public void OnReadGuardian(int level, int exp, int tribute)
		{
			var flyweight = Logic.NTable.NFlyweight.NGuild.Guardian.Static.Instance.Container.SearchIndex(level);
			if (flyweight == null)
				return;

            var objectField = NObject.Static.Instance.Field;
            if (objectField.GuildGuardian != null)
                return;

            // The load result is stored before level, exp and tribute are set on it; the
            // completion callback reads these values to fill the window.
            objectField.GuildGuardian = Loader<GuildGuardian>.Load(LoadCompleteGuildGuardian);
            objectField.GuildGuardian.level = level;
            objectField.GuildGuardian.exp = exp;
            objectField.GuildGuardian.tribute = tribute;


        }

        /// <summary>
        /// Completion callback for the guardian window. It asserts that the loaded control is the
        /// one held on the field, enables the window, attaches the Close and Tribute button
        /// handlers and fills the labels.
        /// </summary>
        public void LoadCompleteGuildGuardian(GuildGuardian objectControl)
        {
            var objectField = NObject.Static.Instance.Field;

            Trace.Assert(objectControl == objectField.GuildGuardian);

            NObject.Static.Instance.Field.GuildGuardian.Control.Enable(true);

            NObject.Static.Instance.Field.GuildGuardian.Control.CloseButton.Handler 
                = new NGameProcess.NField.NHandler.NControl.NGuildGuardian.Close();

            NObject.Static.Instance.Field.GuildGuardian.Control.TributeButton.Handler 
                = new NGameProcess.NField.NHandler.NControl.NGuildGuardian.Tribute();

            var control = NObject.Static.Instance.Field.GuildGuardian.Control;

            Debug.Log("tributeCount:" + objectField.GuildGuardian.tribute);
            // leftCount is the table's TributeCount minus tributes already made, clamped to
            // 0..TributeCount. With TributeCount 5 and tribute 2 it is 3; with tribute 7 the
            // result -2 becomes 0.
            control.leftCount = Mathf.Clamp(objectField.GuildGuardian.flyweight.TributeCount.Value - objectField.GuildGuardian.tribute, 0, objectField.GuildGuardian.flyweight.TributeCount.Value);
            control.flyweight = objectField.GuildGuardian.flyweight;
            // The level, count and cost labels use fixed format strings here, not Language table
            // lookups.
            control.lbLevel.text = string.Format("Lv.{0}", objectField.GuildGuardian.level);
            control.lbCount.text = string.Format("경배 가능 횟수:{0}", control.leftCount);
            control.lbMoney.text = string.Format("경배 비용:{0}", objectField.GuildGuardian.flyweight.RequireMoney.Value);
            // Both sides are cast to float so the ratio is not cut to 0 by integer division: exp
            // 30 with MaxExp 120 gives 0.25.
            control.progressBar.value = (float)objectField.GuildGuardian.exp / (float)objectField.GuildGuardian.flyweight.MaxExp.Value;
        }

        /// <summary>
        /// Resource-load form of the completion callback. It first passes the loaded object to the
        /// field's LoadCompleteUI, then fills the window the same way as the overload above.
        /// </summary>
        public void LoadCompleteGuildGuardian(UnityEngine.Object obj, NGameObject.NResource.IContext context)
        {
			var objectField = NObject.Static.Instance.Field;
			objectField.LoadCompleteUI(obj, context);

			NObject.Static.Instance.Field.GuildGuardian.Control.Enable(true);

			NObject.Static.Instance.Field.GuildGuardian.Control.CloseButton.Handler
				= new NGameProcess.NField.NHandler.NControl.NGuildGuardian.Close();

			NObject.Static.Instance.Field.GuildGuardian.Control.TributeButton.Handler
				= new NGameProcess.NField.NHandler.NControl.NGuildGuardian.Tribute();

			var control = NObject.Static.Instance.Field.GuildGuardian.Control;

			Debug.Log("tributeCount:" + objectField.GuildGuardian.tribute);
			control.leftCount = Mathf.Clamp(objectField.GuildGuardian.flyweight.TributeCount.Value - objectField.GuildGuardian.tribute, 0, objectField.GuildGuardian.flyweight.TributeCount.Value);
			control.flyweight = objectField.GuildGuardian.flyweight;
			control.lbLevel.text = string.Format("Lv.{0}", objectField.GuildGuardian.level);
			control.lbCount.text = string.Format("경배 가능 횟수:{0}", control.leftCount);
			control.lbMoney.text = string.Format("경배 비용:{0}", objectField.GuildGuardian.flyweight.RequireMoney.Value);
			control.progressBar.value = (float)objectField.GuildGuardian.exp / (float)objectField.GuildGuardian.flyweight.MaxExp.Value;

            // Unlike the other overload, this one also applies the common font to the guardian
            // control.
            NHandler.NControl.Common.SetFont(objectField.GuildGuardian.Control);
		}

		/// <summary>
		/// Redraws an open guardian window after a tribute or level change. The level's table entry
		/// is looked up again because a level-up changes the count, cost and experience limits.
		/// </summary>
		public void OnUpdateGuardian(int level, int exp, int tribute)
		{
			var control = NObject.Static.Instance.Field.GuildGuardian.Control;

			// A window that is not enabled is left alone, so values are only pushed into a visible
			// window.
			if (control.IsEnabled() == false)
				return;

			var flyweight = Logic.NTable.NFlyweight.NGuild.Guardian.Static.Instance.Container.SearchIndex(level);
			if (flyweight == null)
				return;

            Debug.Log("tributeCount:" + tribute);
			// Uses the same clamp as the load callbacks, but with the new level's entry; the money
			// label is not rewritten here.
			control.leftCount = Mathf.Clamp(flyweight.TributeCount.Value - tribute, 0, flyweight.TributeCount.Value);
			control.flyweight = flyweight;
			control.lbLevel.text = string.Format("Lv.{0}", level);
			control.lbCount.text = string.Format("경배 가능 횟수:{0}", control.leftCount);
			control.progressBar.value = (float)exp / (float)flyweight.MaxExp.Value;
		}
		
        /// <summary>
        /// Runs when a banquet is created. It closes the banquet popup, announces the host, starts
        /// the banquet timer if the player is in a guild agit, and shows the host's name on the
        /// agit label.
        /// </summary>
        public void OnCreateBanquet(DateTime endTime, ulong hostCharNo, string hostName)
        {
            var objectField = NObject.Static.Instance.Field;
            // The popup is disabled and unloaded only when both it and its control exist, and its
            // field is then reset to null.
            if(objectField.GuildBanquetPopup != null && objectField.GuildBanquetPopup.Control != null)
            {
                objectField.GuildBanquetPopup.Control.Disable();
                Loader<GuildBanquetPopup>.Unload(objectField.GuildBanquetPopup);
                objectField.GuildBanquetPopup = null;
            }

            var flyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("GuildBanquetCreate");
            var flyweightLanguage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("GuildBanquetCreate");
            string message = string.Format(flyweightLanguage.Msg.Value, hostName);
            NUI.SystemMessage.Notify(message, flyweight.MessageType.Flyweight);

            // The timer is shown only when the current world's Emigrater type is "GuildAgit" and
            // the timer is not already open.
            string type = Logic.Static.Entity.User.Property.World.Flyweight.Emigrater.Type.Type;
            if(type.Equals("GuildAgit") && 
                objectField.MainInterface.Control.GuildBanquetTimer.IsOpen() == false)
            {
                var guild = Logic.Static.Entity.User.Property.Guilder.Guild;
                if(guild.BanquetTree != null)
                {
                    foreach(var banquetPair in guild.BanquetTree)
                    {
                        var banquet = banquetPair.Value;
                        // The first banquet in BanquetTree whose endTime is later than the server
                        // time, converted to local time, opens the timer; banquets that have
                        // already ended are skipped.
                        if(Swift.Infra.Clock.Static.ServerTime.LocalTime() < banquet.endTime)
                        {
                            objectField.MainInterface.Control.GuildBanquetTimer.Open(banquet.endTime);
                            break;
                        }
                    }
                }
            }

            // The host label is set only when the agit has one loaded.
            if(null != objectField.GuildAgit.BanquetHostNameLabel)
            {
                objectField.GuildAgit.BanquetHostNameLabel.Name.SetText(hostName);
            }
        }

        /// <summary>
        /// The message shows the configured banquet stamina reward; the joiner arguments are not
        /// used.
        /// </summary>
        public void OnEnterBanquet(ulong joinerCharNo, string joinerName)
        {
            var flyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("GuildBanquetRewardStamina");
            var flyweightLanguage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("GuildBanquetRewardStamina");
            string message = string.Format(flyweightLanguage.Msg.Value, Logic.NConfig.Static.NLogic.Guild.BanquetRewardStamina);
            NUI.SystemMessage.Notify(message, flyweight.MessageType.Flyweight);
        }

        public void OnLeaderInfo(ulong guildNo, ulong leaderCharNo, string leaderName)
        {
            Guild.RefreshSearchLeaderInfo(guildNo, leaderCharNo, leaderName);
        }

        /// <summary>
        /// Runs when a join request is withdrawn. It refreshes the search buttons, sends the code
        /// to the Notify overload that takes a code, and adds the matching language text to chat.
        /// </summary>
        public void OnUnrequestJoin()
        {
            Guild.RefreshSearchListButtons();
            NUI.SystemMessage.Notify("Guild_UnrequestJoin");
            
            var flyweightLanguage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Guild_UnrequestJoin");
            Chat.AddSystem(flyweightLanguage.Msg.Value);
        }

        public void OnInviteRefuse(string charName)
        {
            var flyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Guild_RefuseInvitation");
            var flyweightLanguage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Guild_RefuseInvitation");
            string message = string.Format(flyweightLanguage.Msg.Value, charName);
            NUI.SystemMessage.Notify(message, flyweight.MessageType.Flyweight);
            Chat.AddSystem(message);
        }

        /// <summary>
        /// Buff information can change the member limit as well as the buff list, so both are
        /// refreshed.
        /// </summary>
        public void OnBuffInfo()
        {
            Guild.RefreshGuilderMaxCount();

            GuildBuff.RefreshGuildBuff();
        }

        /// <summary>
        /// Records the buff's use count and use time, then redraws the cool-time icons from that
        /// data; cancel is not used.
        /// </summary>
        public void OnBuffCoolTime(int buffIndex, bool cancel, int useCount, DateTime useTime)
        {
            GuildBuff.SetBuffUseCount(buffIndex, useCount, useTime);
            GuildBuff.SetIconCoolTime();
        }

        public void OnLearnBuffError(uint errorCode)
        {
            // The code is written as uppercase hex behind "0x" with no leading zeros and compared
            // as a string, so an error code of 255 becomes "0xFF".
            var errorCodeHex = string.Format("0x{0}", errorCode.ToString("X"));
            
            //길드 버프 구매 실패
            if (errorCodeHex.Equals("0x10039067"))
            {
                CristalNotEnoughPopup.Open(CristalNotEnoughPopup.OpenType.GuildBuff);
            }
            //err
            else
            {
                // Every other error code opens the general buy-buff error popup.
                GuildSimplePopup.LoadBuyBuffErrorPopup();
            }
        }
        
        /// <summary>
        /// Picks the text for a failed banquet creation. The one matched code also sets isMoveAgit,
        /// so the popup can offer to move to the agit.
        /// </summary>
        public void OnBanquetCreatError(uint errorCode)
        {
            var errorCodeHex = string.Format("0x{0}", errorCode.ToString("X"));

            string message = string.Empty;
            bool isMoveAgit = false;

            //길드 연회를 이미 개최 가능 합니다. 길드 거점으로 이동?
            if (errorCodeHex.Equals("0x1003906C"))
            {
                isMoveAgit = true;
                message += ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIGuildSimple_Move_Agit_Banqut");
                // The two language texts are joined with a newline into a single popup message.
                message += "\n" + ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIGuildSimple_Move_Agit");
            }
            else
            {
                message += ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIGuildSimple_Banquet_Faile");
            }

            GuildSimplePopup.LoadBanquetCreatErrorPopup(message, isMoveAgit);
        }
        
        /// <summary>
        /// Fills one banquet row keyed by banqueNo.
        /// </summary>
        public void OnReadBanquetView(Logic.NFeature.Guild.GuildBanquet banquet)
        {
            Guild.RefreshBanquetListItem(banquet.banqueNo, banquet.viewData);
        }
        
        /// <summary>
        /// Passes the banquet experience total to the timer display.
        /// </summary>
        public void OnBanquetExp(int exp)
        {
            Guild.SetTimerTotalExp(exp);
        }

        /// <summary>
        /// A guild level change refreshes the experience display and the member limit.
        /// </summary>
        public void OnChangeGuildLevel()
        {
            Guild.RefreshGuildExperions();

            Guild.RefreshGuilderMaxCount();            
        }

        /// <summary>
        /// Maps the event type to a message code and announces the points gained. Type 9, or any
        /// value outside 0–8, leaves the code empty and shows nothing.
        /// </summary>
        public void OnChangeGuildLevelMessage(int type, int addPoint)
        {
            string condition = string.Empty;

            // 0 = 시간이 지나면서 
            // 1 = 길드 레벨이 올라갈 때
            // 2 = 길드 스킬 도장 획득시
            // 3 = 일일던전
            // 4 = 미니던전
            // 5 = 엘리트 던전
            // 6 = 네쉬피라미드
            // 7 = 무릉
            // 8 = 도력원정대
            // 9 = 그냥 포인트
            if (type == 0)
            {                
                condition = "GuildPoint_Time";
            }
            else if(type == 1)
            {                
                condition = "GuildPoint_LevelIncrease";
            }
            else if (type == 2)
            {
                condition = "GuildPoint_BuySkill";
            }
            else if(type == 3)
            {
                condition = "GuildPoint_DailyDungeon";
            }
            else if(type == 4)
            {
                condition = "GuildPoint_MiniDungeon";
            }
            else if(type == 5)
            {
                condition = "GuildPoint_Elite";
            }
            else if(type == 6)
            {
                condition = "GuildPoint_NetPyramid";
            }
            else if(type == 7)
            {
                condition = "GuildPoint_Mureung";
            }
            else if(type == 8)
            {
                condition = "GuildPoint_Expedition";
            }
            else if(type == 9)
            {
                //서버 배포 데이터
                condition = string.Empty;
            }
            
            // An empty code returns before either table lookup, so unknown types never reach
            // SearchCode.
            if(condition.Equals(string.Empty))
            {
                return;
            }
            
            var flyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode(condition);
            var flyweightLanguage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(condition);
            // For example, type 3 with addPoint 50 uses the "GuildPoint_DailyDungeon" template
            // with 50 in its {0}.
            string message = string.Format(flyweightLanguage.Msg.Value, addPoint);
            NUI.SystemMessage.Notify(message, flyweight.MessageType.Flyweight);
        }
        
        /// <summary>
        /// Hands the banquet refresh to the Guild view helper.
        /// </summary>
        public void OnRefreshBanquet()
        {
            Guild.RefreshBanquet();
        }
    }
}
