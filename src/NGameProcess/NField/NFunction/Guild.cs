/*
 * Fills the guild screens from the player's guild data and answers the server events that change
 * that data. Each refresh reads MyGuild and the open control anew and returns early when either is
 * missing. Rows whose character view has not arrived send a view request and stay blank. The
 * matching RefreshXListItem method then stores the view or finds the row and draws that single row
 * again. The member list and the join request list share one list control and one row type, and
 * the Guilder or Joiner fields on each row say which kind it holds.
 */
using System;
using System.Collections.Generic;

using NGameObject.NObject;
using UIBase.NComponent.NList;
using LGuild = Logic.NFeature.Guild;

namespace NGameProcess.NField.NFunction
{
    /// <summary>
    /// The guild screens: the guild menu (info with its member, join, notice tabs, or the guild
    /// search when the player has none), attendance, banquet and seal. Every refresh does nothing
    /// while its screen is closed, because the server events that call them come at any time.
    /// </summary>
    public static class Guild
    {
        /// <summary>
        /// Null while the player has no guild, which the menu, attendance, banquet and permission
        /// checks treat as the no-guild case.
        /// </summary>
        private static LGuild MyGuild
        {
            get { return Logic.Static.Entity.User.Property.Guilder.Guild; }
        }

        /// <summary>
        /// Null when the field or its guild menu is gone, so every menu refresh becomes a no-op
        /// while the menu is closed.
        /// </summary>
        private static NGameObject.NControl.GuildMenu MenuControl
        {
            get
            {
                Field objectField = Static.Instance.Field;
                if (null == objectField || null == objectField.GuildMenu)
                    return null;
                return objectField.GuildMenu.Control;
            }
        }

        /// <summary>
        /// This content switch picks the reform tab on open and the reform text fields of join
        /// request rows.
        /// </summary>
        private static bool IsReform
        {
            get { return Logic.NConfig.NContents.Static.Instance.Container.IsEnableVersion(Logic.NConfig.NContents.Container.EType.GuildReform); }
        }

        #region 권한
        /// <summary>
        /// 오늘의 출석 기간: server-local midnight to the next midnight (to is exclusive).
        /// </summary>
        public static void AttendanceToday(out DateTime from, out DateTime to)
        {
            // For example, a server time of 14:30 gives from as that day's midnight and to as the
            // next midnight. Times exactly at to already count as the next day.
            DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            from = now.Date;
            to = from.AddDays(1);
        }

        /// <summary>
        /// Asks once per guild whether its leader has stopped connecting.
        /// </summary>
        public static void ChecNotConnectLeader()
        {
            LGuild guild = MyGuild;
            if (null == guild || guild.IsCheckNotConnectLeader)
                return;

            // The flag lives on the guild object and is set before the send, so repeated menu
            // openings on the same guild ask only once.
            guild.IsCheckNotConnectLeader = true;
            Logic.NPerform.NGame.NGuild.QA_CheckNotConnectLeader.Send();
        }

        private static LGuild.Guilder GetGuilder(Logic.NFeature.User user)
        {
            LGuild guild = user.Property.Guilder.Guild;
            if (null == guild)
                return null;

            LGuild.Guilder guilder;
            // TryGetValue leaves guilder null when the player's character number is not in the
            // member tree, which callers treat as not a member.
            guild.GuilderTree.TryGetValue(user.Property.Player.CharNo, out guilder);
            return guilder;
        }

        public static bool IsGuildLeader(Logic.NFeature.User user)
        {
            LGuild.Guilder guilder = GetGuilder(user);
            return null != guilder && LGuild.Guilder.EGrade.leader == guilder.grade;
        }

        /// <summary>
        /// Looks the authority up in the grade table row of the user's grade.
        /// </summary>
        public static bool IsGuildGradeAuthority(Logic.NFeature.User user, LGuild.GradeAuthority.EGradeAuthority authority)
        {
            LGuild.Guilder guilder = GetGuilder(user);
            if (null == guilder)
                return false;

            // The grade enum's integer value is the row index. A missing member, a missing row or
            // an authority the switch does not handle all give false.
            var flyweight = Logic.NTable.NFlyweight.NGuild.GradeAuthority.Static.Instance.Container.SearchIndex((int)guilder.grade);
            if (null == flyweight)
                return false;

            switch (authority)
            {
                case LGuild.GradeAuthority.EGradeAuthority.JoinApprove: return flyweight.JoinApprove.Value;
                case LGuild.GradeAuthority.EGradeAuthority.ChangeJoinCondition: return flyweight.ChangeJoinCondition.Value;
                case LGuild.GradeAuthority.EGradeAuthority.CompulsoryLeave: return flyweight.CompulsoryLeave.Value;
                case LGuild.GradeAuthority.EGradeAuthority.DeleteNoticeBoardText: return flyweight.DeleteNoticeBoardText.Value;
                case LGuild.GradeAuthority.EGradeAuthority.OpenGuildParty: return flyweight.OpenGuildParty.Value;
                case LGuild.GradeAuthority.EGradeAuthority.WritePromotionalArticle: return flyweight.WritePromotionalArticle.Value;
            }
            return false;
        }
        #endregion

        #region 길드 메뉴
        /// <summary>
        /// With a guild the info group opens on its first tab, without one the guild search opens
        /// on the recommended guilds.
        /// </summary>
        public static void InitializeGuildMenu()
        {
            NGameObject.NControl.GuildMenu control = MenuControl;
            if (null == control)
                return;

            if (null != MyGuild)
            {
                // The menu type is set before any group is filled, so the info group's fields are
                // the ones being written.
                control.SetType(NGameObject.NControl.GuildMenu.EType.Info);
                RefreshGuildInfo();
                RefreshGuildMasterName();
                // The tab is changed before RefreshGuilderList so that the list is built after the
                // tab change.
                control.InfoGroup.ChangeTab(IsReform ? NGameObject.NControl.NGuildMenu.InfoGroup.ETab.ReformOverAll : NGameObject.NControl.NGuildMenu.InfoGroup.ETab.Online);
                RefreshGuilderList();
                ChecNotConnectLeader();
            }
            else
            {
                control.SetType(NGameObject.NControl.GuildMenu.EType.Search);
                control.SearchGroup.ChangeSort(NGameObject.NControl.NGuildMenu.SearchGroup.ESortType.Recommend);
                // Records when the recommend request went out, before the request is sent.
                control.LastSearchRequestTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
                Logic.NPerform.NGame.NGuild.QA_SearchRecommend.Send();
            }
        }

        public static void RefreshGuildInfo()
        {
            NGameObject.NControl.GuildMenu control = MenuControl;
            LGuild guild = MyGuild;
            if (null == control || null == guild)
                return;

            var info = control.InfoGroup;
            ClientLogic.Table.NFlyweight.NLanguage.Language.Static language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;

            info.GuildName.SetText(guild.GuildName, false);
            info.GuildNo.SetText(guild.GuildNo.ToString(), false);
            info.GuildPoint.SetText(guild.guildPoint.ToString(), false);
            // The same count appears in two places, e.g. 12 members of a limit of 30 through the
            // control's FormatMemberCount.
            info.MemberCount.SetText(string.Format(info.FormatMemberCount, guild.GuilderTree.Count, guild.guilderMaxCount), false);
            info.InfoGuilderCount.SetText(string.Format(info.FormatMemberCount, guild.GuilderTree.Count, guild.guilderMaxCount), false);

            // The mark number is narrowed to ushort as the table index. With no row, the previous
            // sprite stays.
            var mark = ClientLogic.Table.NFlyweight.NGuild.Mark.Static.Instance.BinaryContainer.SearchIndex((ushort)guild.guildMark);
            if (null != mark)
                info.Mark.SetSprite(mark.IconName);

            // An empty description shows the empty set instead of the text.
            bool empty = string.IsNullOrEmpty(guild.guildDesc);
            info.DescText.SetText(empty ? string.Empty : guild.guildDesc, false);
            info.ReformDescText.SetText(empty ? string.Empty : guild.guildDesc, false);
            info.GuildDescEmptySet.SetActive(empty);
            info.ReformGuildDescEmptySet.SetActive(empty);

            // The new mark of the member edit button tells of waiting join requests.
            info.EditListNewMark.SetActive(0 < guild.JoinTree.Count);

            // Level and experience are drawn last, so RefreshGuildInfo and everything that calls
            // it also redraws the gauge.
            RefreshGuildExperions();
        }

        public static void RefreshGuildMasterName()
        {
            NGameObject.NControl.GuildMenu control = MenuControl;
            LGuild guild = MyGuild;
            if (null == control || null == guild)
                return;

            foreach (LGuild.Guilder guilder in guild.GuilderTree.Values)
            {
                // Only the first leader found is used, and the method returns on it either way.
                if (LGuild.Guilder.EGrade.leader != guilder.grade)
                    continue;
                // Without its view the leader's name is asked for; the answer refreshes again.
                if (null == guilder.viewData)
                {
                    // The name label keeps its old text until the view arrives and this refresh
                    // runs again.
                    Logic.NPerform.NGame.NGuild.QA_ReadOfflineView.Send(guilder.charNo);
                    return;
                }
                control.InfoGroup.GuildMasterName.SetText(guilder.viewData.charName, false);
                return;
            }
        }

        /// <summary>
        /// 길드 레벨과 경험치.
        /// </summary>
        public static void RefreshGuildExperions()
        {
            NGameObject.NControl.GuildMenu control = MenuControl;
            LGuild guild = MyGuild;
            // Without a level row, neither the level nor the gauge is touched.
            if (null == control || null == guild || null == guild.guildLevel)
                return;

            var info = control.InfoGroup;
            info.GuildLevel.SetText(guild.guildLevel.Index.Value.ToString(), false);
            info.InfoGuildLevel.SetText(guild.guildLevel.Index.Value.ToString(), false);

            // At the last level the gauge stays full.
            var next = guild.guildLevel.Next;
            // The gauge runs toward the next level's Exp. For example, 450 experience with a
            // next-level Exp of 1000 shows "450/1000" and a value of 0.45. At the last level the
            // current level's Exp is shown instead.
            int maxExp = (null != next) ? next.Exp.Value : guild.guildLevel.Exp.Value;
            info.CurrentMaxExp.SetText(string.Format("{0}/{1}", guild.guildExp, maxExp), false);
            info.GuildExpSlider.SetValue((0 < maxExp && null != next) ? (float)guild.guildExp / maxExp : 1f);
        }

        /// <summary>
        /// The member limit comes from the server; the level table gives it before the first answer.
        /// </summary>
        public static void RefreshGuilderMaxCount()
        {
            LGuild guild = MyGuild;
            if (null == guild)
                return;

            // Only a limit of zero or less is replaced. A stored 0 with a level row allowing 20
            // becomes 20, while a server limit of 25 stays.
            if (0 >= guild.guilderMaxCount && null != guild.guildLevel)
                guild.guilderMaxCount = guild.guildLevel.MaxGuilderCount.Value;

            RefreshGuildInfo();
        }

        /// <summary>
        /// Fills the member list with the members the info group's filter shows, in the sorted
        /// order; members without a view are asked for.
        /// </summary>
        public static void RefreshGuilderList()
        {
            NGameObject.NControl.GuildMenu control = MenuControl;
            LGuild guild = MyGuild;
            if (null == control || null == guild)
                return;

            Field field = Static.Instance.Field;
            var info = control.InfoGroup;
            // The list is cleared before the null check on the sorted list, so a missing sorted
            // list leaves the list empty rather than stale.
            info.GuilderList.RemoveAll();

            // The member order comes from the field's guild state, which is built outside this
            // method. This method only filters it.
            List<LGuild.Guilder> sorted = field.Guild.SortedGuilderList;
            if (null == sorted)
                return;

            foreach (LGuild.Guilder guilder in sorted)
            {
                if (false == IsShown(info.ShowGuilderType, guilder))
                    continue;

                // Add gives back the created row. A row that is not a member row is skipped and
                // left without handlers.
                var item = info.GuilderList.Add(new ListItem(), false) as NGameObject.NControl.NGuildMenu.GuilderListItem;
                if (null == item)
                    continue;
                item.Guilder = guilder;
                // The row type also serves join requests, so Joiner is cleared and only the member
                // set is shown.
                item.Joiner = null;
                item.ChangeLeaderButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup.ChangeLeader();
                // Each button is given its row as return key, and this is how the shared handler
                // instance knows which member was pressed.
                item.ChangeLeaderButton.SetReturnKey(item);
                item.InfoButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup.ShowInfo();
                item.InfoButton.SetReturnKey(item);
                item.ReformWhisperButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup.Whisper();
                item.ReformWhisperButton.SetReturnKey(item);
                item.JoinerSet.SetActive(false);
                item.GuilderSet.SetActive(true);
                SetGuilderItem(item, guilder);
            }
            info.GuilderList.Sort();
        }

        /// <summary>
        /// The Admin filter keeps every grade except normal. Any filter value the switch does not
        /// handle shows all members.
        /// </summary>
        private static bool IsShown(NGameObject.NControl.NGuildMenu.InfoGroup.EShowGuilderType type, LGuild.Guilder guilder)
        {
            switch (type)
            {
                case NGameObject.NControl.NGuildMenu.InfoGroup.EShowGuilderType.Online: return guilder.online;
                case NGameObject.NControl.NGuildMenu.InfoGroup.EShowGuilderType.Offline: return false == guilder.online;
                case NGameObject.NControl.NGuildMenu.InfoGroup.EShowGuilderType.Admin: return LGuild.Guilder.EGrade.normal != guilder.grade;
            }
            return true;
        }

        private static void SetGuilderItem(NGameObject.NControl.NGuildMenu.GuilderListItem item, LGuild.Guilder guilder)
        {
            if (null == guilder.viewData)
            {
                // The row keeps its previous content. Once the view is stored,
                // RefreshGuilderListItem draws this member again.
                Logic.NPerform.NGame.NGuild.QA_ReadOfflineView.Send(guilder.charNo);
                return;
            }

            var view = guilder.viewData;
            // For example, a level row of index 35 gives "Lv.35". A missing level gives empty
            // text, and a missing job gives job 0.
            string level = (null != view.level) ? "Lv." + view.level.Level.Index.Value : string.Empty;
            int job = (null != view.job) ? (int)view.job.Index.Value : 0;
            // Online members show as connected now, the others with their last logout.
            string lastConnect = guilder.online ? string.Empty : view.logoutTime.ToString("yyyy.MM.dd");
            if (guilder.online)
                item.SetOnline(view.charName, level, guilder.point.ToString(), lastConnect, job, guilder.rank);
            else
                item.SetOffline(view.charName, level, guilder.point.ToString(), lastConnect, job, guilder.rank);
            item.OnlineObject.SetActive(guilder.online);
            item.OfflineObject.SetActive(!guilder.online);
            // Both state objects are toggled here, so a row reused after a status change shows
            // only one state.
            item.SetGradeIcon(guilder.grade);
        }

        /// <summary>
        /// Redraws the row of one member whose view has come.
        /// </summary>
        public static void RefreshGuilderListItem(LGuild.Guilder guilder)
        {
            NGameObject.NControl.GuildMenu control = MenuControl;
            if (null == control || null == guilder)
                return;

            // Rows are matched by reference to the member object, so a member object replaced in
            // the guild data is no longer found.
            foreach (ListItem listItem in control.InfoGroup.GuilderList.ListItem)
            {
                var item = listItem.Item as NGameObject.NControl.NGuildMenu.GuilderListItem;
                if (null != item && item.Guilder == guilder)
                    SetGuilderItem(item, guilder);
            }
        }

        /// <summary>
        /// 가입 신청자 목록.
        /// </summary>
        public static void RefreshJoinerList()
        {
            NGameObject.NControl.GuildMenu control = MenuControl;
            LGuild guild = MyGuild;
            if (null == control || null == guild)
                return;

            var info = control.InfoGroup;
            // Join request rows replace the member rows in the same list. Calling
            // RefreshGuilderList afterwards switches the list back.
            info.GuilderList.RemoveAll();
            foreach (LGuild.Joiner joiner in guild.JoinTree.Values)
            {
                var item = info.GuilderList.Add(new ListItem(), false) as NGameObject.NControl.NGuildMenu.GuilderListItem;
                if (null == item)
                    continue;
                // Guilder is cleared so that RefreshGuilderListItem never matches a join request
                // row.
                item.Guilder = null;
                item.Joiner = joiner;
                item.AcceptButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup.AcceptJoin();
                item.AcceptButton.SetReturnKey(item);
                item.DeleteButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup.DeleteJoin();
                item.DeleteButton.SetReturnKey(item);
                item.GuilderSet.SetActive(false);
                item.JoinerSet.SetActive(true);
                SetJoinerItem(item, joiner);
            }
            info.GuilderList.Sort();
            // The new mark is set again here, so handling the last request clears it without a
            // full info refresh.
            info.EditListNewMark.SetActive(0 < guild.JoinTree.Count);
        }

        private static void SetJoinerItem(NGameObject.NControl.NGuildMenu.GuilderListItem item, LGuild.Joiner joiner)
        {
            if (null == joiner.viewData)
            {
                // RefreshJoinListItem stores the answered view on the joiner and draws the row
                // again.
                Logic.NPerform.NGame.NGuild.QA_ReadJoinView.Send(joiner.charNo);
                return;
            }

            var view = joiner.viewData;
            string level = (null != view.level) ? "Lv." + view.level.Level.Index.Value : string.Empty;
            // The reform layout shows both the request date and the last logout. The older layout
            // has no join date field, so it shows the request date in LastConnect.
            if (IsReform)
            {
                item.Reform_Name_Join.SetText(view.charName, false);
                item.Reform_Level_Join.SetText(level, false);
                item.Reform_JoinTime_Join.SetText(joiner.requestTime.ToString("yyyy.MM.dd"), false);
                item.Reform_LastConnect_Join.SetText(view.logoutTime.ToString("yyyy.MM.dd"), false);
            }
            else
            {
                item.NameText.SetText(view.charName, false);
                item.LevelText.SetText(level, false);
                item.LastConnect.SetText(joiner.requestTime.ToString("yyyy.MM.dd"), false);
            }
        }

        /// <summary>
        /// Redraws a join request row once its character view has come.
        /// </summary>
        public static void RefreshJoinListItem(ulong charNo, LGuild.CharacterView viewData)
        {
            NGameObject.NControl.GuildMenu control = MenuControl;
            if (null == control || null == viewData)
                return;

            foreach (ListItem listItem in control.InfoGroup.GuilderList.ListItem)
            {
                var item = listItem.Item as NGameObject.NControl.NGuildMenu.GuilderListItem;
                // Matching is by character number, and the arriving view is stored on the joiner,
                // so later rebuilds of the list need no new request.
                if (null == item || null == item.Joiner || item.Joiner.charNo != charNo)
                    continue;
                item.Joiner.viewData = viewData;
                SetJoinerItem(item, item.Joiner);
            }
        }
        #endregion

        #region 공지사항
        /// <summary>
        /// 공지 게시판: newest notice first.
        /// </summary>
        public static void RefreshNoticeBoardList()
        {
            NGameObject.NControl.GuildMenu control = MenuControl;
            LGuild guild = MyGuild;
            if (null == control || null == guild)
                return;

            var info = control.InfoGroup;
            // Clears the loading state that OnDragFinished turns on before it asks for older
            // notices.
            info.SetNoticeSearching(false);
            info.NoticeList.RemoveAll();

            List<LGuild.Notice> notices = new List<LGuild.Notice>(guild.NoticeTree.Values);
            // Notice numbers are sorted descending, e.g. 12, 9, 3. The list is rebuilt from the
            // whole tree on every call.
            notices.Sort((a, b) => b.noticeNo.CompareTo(a.noticeNo));
            foreach (LGuild.Notice notice in notices)
            {
                var item = info.NoticeList.Add(new ListItem(), false) as NGameObject.NControl.NGuildMenu.NoticeListItem;
                if (null == item)
                    continue;
                item.Notice = notice;
                item.ReWriteButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup.ReWriteNotice();
                item.ReWriteButton.SetReturnKey(item);
                item.DeleteButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup.DeleteNotice();
                item.DeleteButton.SetReturnKey(item);
                SetNoticeItem(item, notice);
            }
            info.NoticeList.Sort();
        }

        private static void SetNoticeItem(NGameObject.NControl.NGuildMenu.NoticeListItem item, LGuild.Notice notice)
        {
            item.ContentText.SetText(notice.notice, false);
            item.WriteTimeText.SetText(notice.writeTime.ToString("yyyy.MM.dd HH:mm"), false);

            // The writer's character number decides the background and whether the rewrite button
            // is shown.
            bool mine = (notice.charNo == Logic.Static.Entity.User.Property.Player.CharNo);
            item.MyWriteBack.SetActive(mine);
            item.OtherWriteBack.SetActive(!mine);
            item.ReWriteButton.gameObject.SetActive(mine);
            // The author can always delete their own notice. Others need the DeleteNoticeBoardText
            // permission of their grade.
            item.DeleteButton.gameObject.SetActive(mine || IsGuildGradeAuthority(Logic.Static.Entity.User, LGuild.GradeAuthority.EGradeAuthority.DeleteNoticeBoardText));

            if (null == notice.viewData)
            {
                // Both the notice number and the writer are sent. RefreshNoticeListItem with those
                // numbers fills the name once the view arrives.
                Logic.NPerform.NGame.NGuild.QA_ReadNoticeView.Send(notice.noticeNo, notice.charNo);
                return;
            }
            item.NameText.SetText(notice.viewData.charName, false);
        }

        /// <summary>
        /// The writer's view of one notice has come.
        /// </summary>
        public static void RefreshNoticeListItem(long noticeNo, LGuild.CharacterView viewData)
        {
            NGameObject.NControl.GuildMenu control = MenuControl;
            if (null == control || null == viewData)
                return;

            foreach (ListItem listItem in control.InfoGroup.NoticeList.ListItem)
            {
                var item = listItem.Item as NGameObject.NControl.NGuildMenu.NoticeListItem;
                if (null == item || null == item.Notice || item.Notice.noticeNo != noticeNo)
                    continue;
                // The view is stored on the notice object, so a later board rebuild shows the name
                // without asking again.
                item.Notice.viewData = viewData;
                SetNoticeItem(item, item.Notice);
            }
        }

        /// <summary>
        /// A written notice is drawn again in place; an added one rebuilds the board.
        /// </summary>
        public static void RefreshNoticeListItem(LGuild.Notice notice, Logic.NEvent.RefreshNoticeType type)
        {
            NGameObject.NControl.GuildMenu control = MenuControl;
            if (null == control || null == notice)
                return;

            // A rewrite replaces the row's Notice object and redraws only that row. Any other
            // type, or a rewrite whose row is not found, rebuilds the whole board.
            if (Logic.NEvent.RefreshNoticeType.Refresh_ReWrite == type)
            {
                foreach (ListItem listItem in control.InfoGroup.NoticeList.ListItem)
                {
                    var item = listItem.Item as NGameObject.NControl.NGuildMenu.NoticeListItem;
                    if (null != item && null != item.Notice && item.Notice.noticeNo == notice.noticeNo)
                    {
                        item.Notice = notice;
                        SetNoticeItem(item, notice);
                        return;
                    }
                }
            }
            RefreshNoticeBoardList();
        }

        /// <summary>
        /// Dragging the board to its end reads the older notices, until the server has sent all.
        /// </summary>
        public static void OnDragFinished()
        {
            NGameObject.NControl.GuildMenu control = MenuControl;
            LGuild guild = MyGuild;
            if (null == control || null == guild)
                return;
            // Once the server has marked the reading finished, further drags send nothing.
            if (LGuild.Notice.ReadNoticeType.ReadFinish == guild.ReadNoticeType)
                return;

            // The smallest notice number held is sent as the point to read on from. For example,
            // keys 40, 37 and 35 send 35, and an empty tree sends long.MaxValue.
            long oldest = long.MaxValue;
            foreach (long noticeNo in guild.NoticeTree.Keys)
                oldest = Math.Min(oldest, noticeNo);

            control.InfoGroup.SetNoticeSearching(true);
            Logic.NPerform.NGame.NGuild.QA_ReadNotice.Send(oldest);
        }
        #endregion

        #region 길드 검색
        /// <summary>
        /// Lists the guilds found; each row's leader name is asked for.
        /// </summary>
        public static void RefreshSearchList(List<LGuild.SearchInfo> list)
        {
            // The list passed in must not be null, because it is enumerated and counted.
            NGameObject.NControl.GuildMenu control = MenuControl;
            if (null == control)
                return;

            var search = control.SearchGroup;
            search.SearchList.RemoveAll();
            foreach (LGuild.SearchInfo info in list)
            {
                var item = search.SearchList.Add(new ListItem(), false) as NGameObject.NControl.NGuildMenu.SearchListItem;
                if (null == item)
                    continue;
                item.SearchInfo = info;
                item.JoinButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildMenu.NSearchGroup.Join();
                item.JoinButton.SetReturnKey(item);
                item.JoiningButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildMenu.NSearchGroup.Unjoin();
                item.NameText.SetText(info.guildName, false);
                // A guild without a level row shows an empty level.
                item.LevelText.SetText((null != info.guildLevel) ? info.guildLevel.Index.Value.ToString() : string.Empty, false);
                item.CountText.SetText(string.Format("{0}/{1}", info.guildGuilderCount, info.guildMaxGuilderCount), false);
                item.ConditionText.SetText("Lv." + info.guildJoinLevel, false);
                item.NotRestrictMark.SetActive(info.guildJoinable);
                var mark = ClientLogic.Table.NFlyweight.NGuild.Mark.Static.Instance.BinaryContainer.SearchIndex((ushort)info.guildMark);
                if (null != mark)
                    item.MarkSprite.SetSprite(mark.IconName);
            }
            // The empty set depends on the list passed in, not on the rows created. The list is
            // scrolled back to its start after sorting.
            search.EmptySet.SetActive(0 == list.Count);
            search.SearchList.Sort();
            search.SearchList.ResetPosition();

            // The button states need the rows and their SearchInfo in place, so they are set only
            // after the loop.
            RefreshSearchListButtons();
        }

        /// <summary>
        /// Per guild: join, joining (the guild asked to join), or impossible (level too low or
        /// already asking another guild).
        /// </summary>
        public static void RefreshSearchListButtons()
        {
            NGameObject.NControl.GuildMenu control = MenuControl;
            if (null == control)
                return;

            // A JoiningGuildNo of 0 means no join request is pending.
            ulong joining = Logic.Static.Entity.User.Property.Guilder.JoiningGuildNo;
            int myLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
            foreach (ListItem listItem in control.SearchGroup.SearchList.ListItem)
            {
                var item = listItem.Item as NGameObject.NControl.NGuildMenu.SearchListItem;
                if (null == item || null == item.SearchInfo)
                    continue;

                bool isJoining = (0 != joining && item.SearchInfo.guildNo == joining);
                // For example, with no pending request and level 30, a guild requiring 25 shows
                // Join and one requiring 35 shows Impossible. With a request pending to guild 77,
                // row 77 shows Joining and all others show Impossible.
                bool possible = (0 == joining && myLevel >= item.SearchInfo.guildJoinLevel);
                item.JoiningButton.gameObject.SetActive(isJoining);
                item.JoinButton.gameObject.SetActive(!isJoining && possible);
                item.ImpossibleButton.gameObject.SetActive(!isJoining && !possible);
            }
        }

        public static void RefreshSearchLeaderInfo(ulong guildNo, ulong leaderCharNo, string leaderName)
        {
            NGameObject.NControl.GuildMenu control = MenuControl;
            if (null == control)
                return;

            foreach (ListItem listItem in control.SearchGroup.SearchList.ListItem)
            {
                var item = listItem.Item as NGameObject.NControl.NGuildMenu.SearchListItem;
                if (null == item || null == item.SearchInfo || item.SearchInfo.guildNo != guildNo)
                    continue;
                // The leader's character number is kept on the search info along with the shown
                // name. Every row of that guild number is updated.
                item.SearchInfo.guildLeaderCharNo = leaderCharNo;
                item.LeaderText.SetText(leaderName, false);
            }
        }

        /// <summary>
        /// 길드 생성 이름 입력.
        /// </summary>
        public static void CreateInputCallback(string text, bool isInputEnd)
        {
            // Does nothing unless the search popup and its control exist.
            Field field = Static.Instance.Field;
            if (null == field.GuildSearchPopup || null == field.GuildSearchPopup.Control)
                return;

            var createGroup = field.GuildSearchPopup.Control.CreateGroup;
            // The typed text is kept on the create group as well as in the input label.
            createGroup.TextData = text;
            createGroup.NameInputText.SetText(text, false);
        }
        #endregion

        #region 출석
        /// <summary>
        /// Yesterday's and today's attendance counts, and the reward button, usable while the
        /// player's attendance of yesterday (the one GetReward asks for) is not rewarded.
        /// </summary>
        public static void RefreshAttendanceList()
        {
            Field field = Static.Instance.Field;
            LGuild guild = MyGuild;
            if (null == field.GuildAttendance || null == field.GuildAttendance.Control || null == guild)
                return;

            var control = field.GuildAttendance.Control;
            DateTime from, to;
            // Attendance before yesterday's midnight falls in neither window and is not counted.
            AttendanceToday(out from, out to);

            int today = 0, yesterday = 0;
            bool canReward = false;
            ulong myCharNo = Logic.Static.Entity.User.Property.Player.CharNo;
            foreach (LGuild.AttendacneGuilder attendance in guild.AttendacneGuilderTree.Values)
            {
                // Both windows include their start and exclude their end. For example, an
                // attendance at 23:59 on the previous day counts as yesterday, while one exactly
                // at today's midnight counts as today.
                if (from <= attendance.attendanceTime && attendance.attendanceTime < to)
                {
                    today++;
                }
                else if (from.AddDays(-1) <= attendance.attendanceTime && attendance.attendanceTime < from)
                {
                    yesterday++;
                    // Only the player's own attendance from yesterday that has not been rewarded
                    // yet enables the button. An unrewarded attendance today does not.
                    if (attendance.charNo == myCharNo && false == attendance.isGetReward)
                        canReward = true;
                }
            }

            control.TodayAttendanceCount.SetText(today.ToString(), false);
            control.YesterdayAttendanceCount.SetText(yesterday.ToString(), false);
            // The empty notice depends on today's count alone.
            control.EmptyAttendanceGuilder.SetActive(0 == today);
            control.GetRewardButton.SetState(canReward, true);
        }

        public static void RefreshAttendanceListItem(ulong attendanceNo, LGuild.CharacterView viewData)
        {
            LGuild guild = MyGuild;
            LGuild.AttendacneGuilder attendance;
            // The view is stored only when the attendance entry exists, but the screen is redrawn
            // in every case.
            if (null != guild && guild.AttendacneGuilderTree.TryGetValue(attendanceNo, out attendance))
                attendance.viewData = viewData;

            RefreshAttendanceList();
        }

        /// <summary>
        /// Asks for the attendance of the guild, whose answer redraws the screen.
        /// </summary>
        public static void RefreshAttendanceRewardList()
        {
            LGuild guild = MyGuild;
            if (null == guild)
                return;

            // Once the attendance has been read, the held data is redrawn without a request.
            if (guild.IsReadAttendance)
                RefreshAttendanceList();
            else
                Logic.NPerform.NGame.NGuild.QA_ReadAttendanceGuilder.Send();
        }

        public static void DisableAttendanceGetRewardButton()
        {
            Field field = Static.Instance.Field;
            if (null == field.GuildAttendance || null == field.GuildAttendance.Control)
                return;

            // Turns the reward button off directly, without recounting the attendance.
            field.GuildAttendance.Control.GetRewardButton.SetState(false, true);
        }
        #endregion

        #region 아지트
        /// <summary>
        /// The guild hall NPC asks before entering; the popup shows the NPC and keeps its dummy
        /// for the enter button.
        /// </summary>
        public static void OpenEnterAgitPopup(NGameObject.NObject.NField.Agent agent)
        {
            // Only one enter popup at a time. The agent is stored on the popup object for
            // LoadCompleteEnterAgitPopup to read.
            Field field = Static.Instance.Field;
            if (null != field.GuildAgitEnterPopup)
                return;

            field.GuildAgitEnterPopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildAgitEnterPopup>.Load(LoadCompleteEnterAgitPopup);
            field.GuildAgitEnterPopup.Agent = agent;
        }

        private static void LoadCompleteEnterAgitPopup(NGameObject.NObject.NField.NControl.GuildAgitEnterPopup objectControl)
        {
            var control = objectControl.Control;
            // The dummy flyweight is kept on the control so that the enter handler can use it
            // after the popup is shown.
            var dummyFlyweight = objectControl.Agent.LogicAgent.Property.Dummy.Flyweight;
            control.DummyFlyweight = dummyFlyweight;
            control.OkButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildAgitEnterPopup.EnterAgit();
            control.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildAgitEnterPopup.Close();
            control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildAgitEnterPopup.Close();

            // The cast requires the flyweight's pair to be a dummy BinaryFlyweight. Any other type
            // throws InvalidCastException.
            var dummyTableCode = (ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight)dummyFlyweight.pair;
            // The NPC model is placed on the popup facing the agent's current look direction, and
            // its name comes from the dummy's language key.
            Common.AttachNpcOnUI(dummyTableCode, objectControl.Agent.ActionNew.LookDirection, control.NPCAttachPoint, control.BackgroundObject);
            control.NPCName.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(dummyTableCode.Language));
            control.Enable(true);
        }
        #endregion

        #region 잔치
        /// <summary>
        /// Banquets held today against the guild's daily limit; hosts without a view are asked for.
        /// </summary>
        public static void RefreshBanquet()
        {
            Field field = Static.Instance.Field;
            LGuild guild = MyGuild;
            if (null == field.GuildBanquetPopup || null == field.GuildBanquetPopup.Control || null == guild)
                return;

            var control = field.GuildBanquetPopup.Control;
            // Banquets registered at or after today's server midnight count as today's. The check
            // has no upper bound.
            DateTime from = Swift.Infra.Clock.Static.ServerTime.LocalTime().Date;
            int todayCount = 0;
            foreach (LGuild.GuildBanquet banquet in guild.BanquetTree.Values)
            {
                if (from <= banquet.registTime)
                    todayCount++;
                if (null == banquet.viewData)
                    Logic.NPerform.NGame.NGuild.QA_ReadBanqueView.Send((ulong)banquet.banqueNo, (ulong)banquet.charNo);
            }

            // The remaining count never goes below zero. For example, a daily limit of 3 with 1
            // banquet today shows "2/3", and with 4 banquets shows "0/3".
            control.CanCreatCount.SetText(string.Format("{0}/{1}", Math.Max(0, guild.creatMaxBanquetCount - todayCount), guild.creatMaxBanquetCount), false);
            // The empty notice depends on all banquets held, not only on today's.
            control.EmptyList.SetActive(0 == guild.BanquetTree.Count);
        }

        public static void RefreshBanquetListItem(long banqueNo, LGuild.CharacterView viewData)
        {
            LGuild guild = MyGuild;
            LGuild.GuildBanquet banquet;
            // The view is stored when the banquet number is found, and the screen is redrawn
            // either way.
            if (null != guild && guild.BanquetTree.TryGetValue(banqueNo, out banquet))
                banquet.viewData = viewData;

            RefreshBanquet();
        }

        /// <summary>
        /// The banquet NPC lets the guild's members into the banquet while one is being held.
        /// </summary>
        public static void TouchBanquetNPC()
        {
            LGuild guild = MyGuild;
            if (null == guild)
            {
                // A player without a guild gets a system message instead of a request.
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Guild_NotContainsGuild");
                return;
            }

            // The request goes out only before BanquetEndTime. After it, touching the NPC does
            // nothing.
            if (guild.BanquetEndTime > Swift.Infra.Clock.Static.ServerTime.LocalTime())
                Logic.NPerform.NGame.NGuild.QA_BanquetEnter.Send();
        }

        /// <summary>
        /// The experience the banquet gave, the running total of the main interface's banquet timer.
        /// </summary>
        public static void SetTimerTotalExp(int exp)
        {
            Field field = Static.Instance.Field;
            if (null == field.MainInterface || null == field.MainInterface.Control)
                return;

            field.MainInterface.Control.GuildBanquetTimer.SetExp(exp);
        }
        #endregion

        #region 봉인
        /// <summary>
        /// Fills the seal slots from the sealers; the names come with the views asked for.
        /// </summary>
        public static void InitializeContentsSeal(List<LGuild.Sealer> list)
        {
            Field field = Static.Instance.Field;
            if (null == field.GuildSeal || null == field.GuildSeal.Control)
                return;

            var control = field.GuildSeal.Control;
            // The close handler is set again on each call.
            control.BtnClose.Handler = new NHandler.NControl.NGuildSeal.Close();
            RefreshSealList(list);
            foreach (LGuild.Sealer sealer in list)
                Logic.NPerform.NGame.NGuild.QA_ReadSealView.Send(sealer.charNo);
        }

        public static void RefreshSealList(List<LGuild.Sealer> list)
        {
            Field field = Static.Instance.Field;
            if (null == field.GuildSeal || null == field.GuildSeal.Control)
                return;

            var control = field.GuildSeal.Control;
            // The list is kept on the control so that RefreshSealView can map arriving character
            // numbers to their places.
            control.userList = list;
            foreach (NGameObject.NControl.NGuildSeal.Slot slot in control.Slots)
            {
                // The sealer's place is matched against the slot's place after a cast to uint, and
                // the first sealer found for a place wins. An empty slot has its name and icon
                // cleared, while a filled slot keeps its text until its view arrives.
                LGuild.Sealer sealer = list.Find(s => (uint)s.place == slot.Place);
                slot.SetSelected(null != sealer);
                slot.isRewarded.SetActive(null != sealer && sealer.rewarded);
                if (null == sealer)
                {
                    slot.lbName.text = string.Empty;
                    slot.jobIcon.gameObject.SetActive(false);
                }
            }
            // The link lines update only after every slot's selection has been set.
            foreach (NGameObject.NControl.NGuildSeal.LinkLine line in control.Lines)
                line.OnUpdate();
        }

        public static void RefreshSealView(ulong charNo, string charName, int job, int level)
        {
            Field field = Static.Instance.Field;
            // Returns until RefreshSealList has stored a list, so views that arrive earlier are
            // dropped.
            if (null == field.GuildSeal || null == field.GuildSeal.Control || null == field.GuildSeal.Control.userList)
                return;

            var control = field.GuildSeal.Control;
            foreach (LGuild.Sealer sealer in control.userList)
            {
                if (sealer.charNo != charNo)
                    continue;
                foreach (NGameObject.NControl.NGuildSeal.Slot slot in control.Slots)
                {
                    if (slot.Place != (uint)sealer.place)
                        continue;
                    // For example, level 42 gives "Lv.42" followed by a space and the character
                    // name.
                    slot.lbName.text = string.Format("Lv.{0} {1}", level, charName);
                    var jobFlyweight = Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container.SearchIndex(job);
                    // The icon is shown only when the job row exists and its pair is a job
                    // Flyweight. Otherwise the icon is hidden.
                    var resource = (null != jobFlyweight) ? jobFlyweight.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight : null;
                    slot.jobIcon.gameObject.SetActive(null != resource);
                    if (null != resource)
                        slot.jobIcon.spriteName = resource.IconName.Value;
                }
            }
        }
        #endregion
    }
}
