/*
 * Builds and pages the lists in the ranking popup, using the Ranking property singleton and the
 * popup held on Static.Instance.Field. Init sets up the tabs, the handlers and the job-filter
 * list. ChangeSelectJob shows the chosen filter and turns the my-rank search on or off. The total
 * ranking is paged on drag: OnDragFinished reads the rank number from the first or last row,
 * redraws from cached rows through SetRankingList when CheckExistRankData finds an unbroken run of
 * ranks, and otherwise sends a range request. Guild and friend rows are ranked by level in
 * SortGuildData and SortFriendData, then drawn by SetGuildScrollView and SetFriendScrollView.
 * RankingState picks the search type and the job filter, where 0 means all jobs.
 */
using UnityEngine;

using System;
using System.Linq;
using System.Collections.Generic;

using NGameObject.NControl;
using NGameObject.NObject;

using Flyweight = ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
using ClientLogic.Table.NFlyweight.NLanguage;
using NGameProcess.NField.NHandler.NControl.NRankingPopup;

using Static = NGameObject.NObject.Static;
using Ranking_Property = Logic.NFeature.NProperty.Ranking;
using Data = Logic.NFeature.NProperty.Ranking.Data;
using RankingState = Logic.NFeature.NProperty.Ranking.RankingState;
using Property_Player = Logic.NFeature.NProperty.Player;

namespace NGameProcess.NField.NFunction
{
    /// <summary>
    /// Stateless helpers. Everything they read or change lives in the field's RankingPopup and in
    /// the shared Ranking property, so callers must create the popup before calling the drawing
    /// methods. Each drawing method returns early when the popup is null.
    /// </summary>
    public static class Ranking
    {
        /// <summary>
        /// 랭킹 팝업을 연다.
        /// </summary>
        public static void Open()
        {
            Field field = Static.Instance.Field;
            // Returns at once when the popup already exists, so calling Open again never rebuilds
            // an open popup.
            if (null != field.RankingPopup)
            {
                //필드가 있으면 아무것도 하지 않는다.
                return;
            }
        }

        /// <summary>
        /// 랭킹 팝업 초기화
        /// </summary>
        /// <remarks>
        /// 선택된 탭에 대한 기본 화면 구현
        /// </remarks>
        /// <param name="objectControl"></param>
        public static void Init(NGameObject.NObject.NField.NControl.RankingPopup objectControl)
        {
            // Init needs the popup object to exist already. Without it, no tab, handler or job
            // entry is set up.
            Field field = Static.Instance.Field;
            if (null == field.RankingPopup)
            {
                return;
            }

            NGameObject.NControl.RankingPopup control = field.RankingPopup.Control;
            // The tab must be enabled before the guild check below, because that check disables a
            // single tab button afterwards.
            control.ranking.Tab.Enable();                                                   //탭을 활성화 한다.
            control.ranking.LevelScrollLabel.SetActive(true);

            // When the user has no guild, only the third tab button (index 2) is disabled and the
            // loop stops there. SetGuildScrollView reads the user's guild name without a null
            // check, so keeping this tab closed stops guild rendering from being reached without a
            // guild.
            if (null == Logic.Static.Entity.User.Property.Guilder.Guild)
            {
                //길드에 가입하지 않은 경우에는 길드 랭킹을 볼 수 없다.
                int index = 0;
                foreach (GameObject obj in control.ranking.Tab.arrObj)
                {
                    UIBase.NComponent.CUIButton btn = obj.GetComponent<UIBase.NComponent.CUIButton>();
                    // The index counts tab objects in arrObj order, so the guild tab is found by
                    // its position and not by its name. Reordering the tab objects would disable a
                    // different tab.
                    if (2 == index)
                    {
                        btn.Disable();
                        break;
                    }
                    ++index;
                }
            }

            //버튼 핸들러 설정
            Static.Instance.Field.RankingPopup.Control.ranking.Tab.Link(new NGameProcess.NField.NHandler.NControl.NRankingPopup.Tab());
            
            control.ranking.Open();

            // Drag paging for every search type goes through OnDragFinished, so this subscription
            // is what makes scrolling past either end of the list load more rows.
            control.ranking.PCList.ScrollView.onDragFinished += OnDragFinished;

            //버튼 핸들러 설정.
            control.ranking.SearchJob.Handler = new NHandler.NControl.NRankingPopup.SearchJob();
            control.ranking.SearchMyRank.Handler = new NHandler.NControl.NRankingPopup.SearchMyRank();

            //ScrollList에서 사용하는 변수 설정
            //전체 선택 버튼
            NGameObject.NControl.NRankingPopup.Job job = (NGameObject.NControl.NRankingPopup.Job)control.ranking.JobSelectList.Add(new UIBase.NComponent.NList.ListItem(), false);
            // JobIndex 0 is the all-jobs entry. ChangeSelectJob, SetGuildScrollView and
            // SetFriendScrollView all treat a CurrentJobType of 0 as no job filter.
            job.JobIndex = 0;
            job.JobName.SetText("[898888]전체선택", false);
            job.JobButton.Handler = new NHandler.NControl.NRankingPopup.SelectJob();
            job.JobButton.SetReturnKey(job);
            job.OnSelectSprite.Disable();
            job.enabled = true;

            // Adds one entry for each job table row whose race is active. Each entry stores the
            // table index as JobIndex and shows the job name looked up through the language table.
            foreach (Logic.NTable.NFlyweight.NCharacter.Job.Flyweight fly in Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container)
            {
                // Jobs of an inactive race are skipped, so they can never be chosen as a filter.
                if (false == fly.Race.Flyweight.Active.Value)
                {
                    continue;
                }
                Flyweight flyweight = (Flyweight)fly.pair;
                string jobName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(flyweight.JobName.Value);
                job = (NGameObject.NControl.NRankingPopup.Job)control.ranking.JobSelectList.Add(new UIBase.NComponent.NList.ListItem(), false);
                job.JobIndex = flyweight.Index.Value;
                job.JobName.SetText("[898888]" + jobName, false);
                job.JobButton.Handler = new NHandler.NControl.NRankingPopup.SelectJob();
                job.JobButton.SetReturnKey(job);
                job.OnSelectSprite.Disable();
                job.enabled = true;
            }

            // The list is sorted only when it holds items. It always holds at least the all-jobs
            // entry added above, so Sort runs on every Init that gets this far.
            if (0 < control.ranking.JobSelectList.ListItem.Count)
            {
                control.ranking.JobSelectList.Sort();
            }
            // The job list starts hidden after it is filled. Showing it is left to other code.
            control.ranking.JobSelectList.Disable();
        }

        /// <summary>
        /// 선택된 직업의 정보를 변경한다.
        /// </summary>
        public static void ChangeSelectJob()
        {
            // The state is read before the popup null check, so it is fetched even when the method
            // then returns without changes.
            Ranking_Property ranking = Ranking_Property.GetRanking();
            RankingState state = ranking.GetRankingState();

            Field field = Static.Instance.Field;
           if (null == field.RankingPopup)
            {
                return;
            }

            NGameObject.NControl.RankingPopup control = field.RankingPopup.Control;
            // A job type of 0 shows the fixed all-jobs label. Any other value is looked up in the
            // job table by index and shown by its translated name.
            if (0 == state.CurrentJobType)
            {
                control.ranking.JobSelectText.SetText("[898888]전체선택", false);
            }
            else
            {
                Logic.NTable.NFlyweight.NCharacter.Job.Flyweight flyweight = Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container.SearchIndex(state.CurrentJobType);
                Flyweight job = (Flyweight)flyweight.pair;
                string jobName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(job.JobName.Value);
                control.ranking.JobSelectText.SetText("[898888]" + jobName, false);
            }

            // The my-rank button changes only under the total search. For friend or guild searches
            // it keeps whatever state it had.
            if (RankingState.SearchType.SearchType_Total == state.CurrentSearchType)
            {
                // The button is enabled only when the filter is all jobs or the player's own job.
                // Only then can the filtered total ranking hold the player's row.
                if (0 == state.CurrentJobType || state.CurrentJobType == Logic.Static.Entity.User.Property.Player.Job.Index.Value)
                {
                    field.RankingPopup.Control.ranking.SearchMyRank.Enable();
                }
                else
                {
                    field.RankingPopup.Control.ranking.SearchMyRank.Disable();
                }
            }
        }

        #region achivement-related
        /// <summary>
        /// 마우스 드래그가 끝났을 때 스크롤 한다
        /// </summary>
        public static void OnDragFinished()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.NRankingPopup.Ranking ranking = field.RankingPopup.Control.ranking;
            // CalculateConstrainOffset gives how far the content has been pulled past the panel's
            // edges. A positive y is handled as overscroll at the top of the list and a negative y
            // as overscroll at the bottom. A y of 0 loads nothing.
            Vector3 contrainOffset = ranking.PCList.ScrollView.panel.CalculateConstrainOffset(ranking.PCList.ScrollView.bounds.min, ranking.PCList.ScrollView.bounds.max);
            Ranking_Property property = Ranking_Property.GetRanking();
            RankingState state = property.GetRankingState();
            NGameObject.NControl.NRankingPopup.Total[] arrTotal = ranking.PCList.gameObject.GetComponents<NGameObject.NControl.NRankingPopup.Total>();
            List<UIBase.NComponent.NList.ListItem> list = ranking.PCList.ListItem;

            // At the top, the first row's label gives the topmost rank shown. Ranks before it are
            // then drawn from cache or requested.
            if (0 < contrainOffset.y)
            {
                //↑로 드래그해서 이동한 경우
                NGameObject.NControl.NRankingPopup.Total item = (NGameObject.NControl.NRankingPopup.Total)list[0].Item;
                // The rank text is read from the label even for the top three rows. SetRankingList
                // and the other drawing methods fill in the number text before hiding the label
                // behind a medal.
                string rankBuffer = item.PCRank.Label.text;

                // Labels are written as a colour prefix ending in ']' followed by the one-based
                // rank, so the piece after ']' is the number.
                string[] arrNum = rankBuffer.Split(']');
                // Turns the one-based label into the zero-based RankNum used by the data. For
                // example, a top label reading 11 gives startRank 10.
                long startRank = long.Parse(arrNum[1]) - 1;
                // When the top row is already rank 1 (startRank 0), nothing comes before it and
                // the drag does nothing.
                if (0 < startRank)
                {
                    if (RankingState.SearchType.SearchType_Total == state.CurrentSearchType)
                    {
                        // The window ends just before the row above the current top and reaches
                        // back ScrollNextSearchCount ranks further, clamped at 0. With startRank
                        // 10 and a count of 20, 10 − 1 − 20 = −11 becomes 0, so ranks 0..9 are
                        // checked.
                        long scrollStartRank = startRank - 1 - Logic.NConfig.Static.NLogic.Ranking.ScrollNextSearchCount;
                        if (0 > scrollStartRank)
                        {
                            scrollStartRank = 0;
                        }

                        // CheckExistRankData also sorts the cached rows. SetRankingList needs them
                        // in ascending order because it stops at the first rank past lastRank.
                        if (true == CheckExistRankData(scrollStartRank, startRank - 1, state.CurrentJobType))
                        {
                            //이미 받아온 데이터라면
                            SetRankingList(2, scrollStartRank, startRank - 1, state.CurrentJobType);
                        }
                        else
                        {
                            // A range request is sent only when the popup allows one. Otherwise
                            // the drag is ignored and the list stays as it is.
                            if (true == field.RankingPopup.CanUseRequest())
                            {
                                Logic.NPerform.NGame.NRanking.QA_SelectRangeFromIndex.Send(0, state.CurrentJobType, 1, startRank);
                            }
                        }
                    }
                    else if (RankingState.SearchType.SearchType_Friend == state.CurrentSearchType)
                    {
                        // The friend and guild views filter by one-based rank. Passing startRank −
                        // 1 with a top label of 11 (startRank 10) gives 9, so rows with RankNum 8
                        // and above are drawn.
                        SetFriendScrollView(startRank - 1);
                    }
                    else if (RankingState.SearchType.SearchType_Guild == state.CurrentSearchType)
                    {
                        SetGuildScrollView(startRank - 1);
                    }
                }
            }
            else if (0 > contrainOffset.y)
            {
                //↓로 드래그해서 이동한 경우
                NGameObject.NControl.NRankingPopup.Total item = (NGameObject.NControl.NRankingPopup.Total)list[list.Count - 1].Item;
                // At the bottom, the last row's label gives the lowest rank shown, and the ranks
                // after it are loaded.
                string rankBuffer = item.PCRank.Label.text;

                string[] arrNum = rankBuffer.Split(']');
                // Despite its name, this is the zero-based rank of the bottom row. For example, a
                // label of 31 gives 30.
                long startRank = long.Parse(arrNum[1]) - 1;
                if (RankingState.SearchType.SearchType_Total == state.CurrentSearchType)
                {
                    // Checks the next ScrollNextSearchCount ranks after the bottom row. With
                    // startRank 30 and a count of 20, that is ranks 31..50.
                    if (true == CheckExistRankData(startRank + 1, startRank + Logic.NConfig.Static.NLogic.Ranking.ScrollNextSearchCount, state.CurrentJobType))
                    {
                        //이미 받아온 데이터라면
                        SetRankingList(1, startRank + 1, startRank + Logic.NConfig.Static.NLogic.Ranking.ScrollNextSearchCount, state.CurrentJobType);
                    }
                    else
                    {
                        if (true == field.RankingPopup.CanUseRequest())
                        {
                            // This request differs from the upward one only in its third argument.
                            Logic.NPerform.NGame.NRanking.QA_SelectRangeFromIndex.Send(0, state.CurrentJobType, 0, startRank);
                        }
                    }
                }
                else if (RankingState.SearchType.SearchType_Friend == state.CurrentSearchType)
                {
                    // startRank + 2 is one-based. With a bottom label of 31 this gives 32, so the
                    // friend view skips every row with RankNum below 31, which is exactly the rows
                    // after the bottom one.
                    SetFriendScrollView(startRank + 2);
                }
                else if(RankingState.SearchType.SearchType_Guild == state.CurrentSearchType)
                {
                    SetGuildScrollView(startRank + 2);
                }

            }
        }

        /// <summary>
        /// 요청한 랭킹에 대한 출력(랭킹 데이터에 있는)
        /// </summary>
        /// <remarks>
        /// scrollType은 ScrollList에 데이터를 넣어 구현해 주어야 하는 시작 위치가 조금 다르기 때문에 정확하게 스크롤 리스트를 출력해 주기 위해 필요하다.
        /// </remarks>
        /// <param name="scrollType">스크롤의 타입. 처음 출력 = 0, 다음 목록 = 1, 이전 목록 = 2</param>
        /// <param name="startRank"> 스크롤 리스트에 출력하려 하는 데이터 중 가장 작은 랭크 데이터</param>
        /// <param name="lastRank">스크롤 리스트에 출력하려 하는 데이터 중 가장 큰 랭크 데이터</param>
        /// <param name="jobIndex">직업 일치 여부 판단</param>
        public static void SetRankingList(int scrollType, long startRank, long lastRank, int jobIndex)
        {
            // Redraws the total ranking for one job from cached data. The range is inclusive at
            // both ends, and the result is placed according to scrollType.
            Field field = Static.Instance.Field;
            if (null == field.RankingPopup)
            {
                return;
            }

            Ranking_Property property = Ranking_Property.GetRanking();
            RankingState state = property.GetRankingState();
            // Only the search type whose value is 0 is drawn here. Friend and guild data use their
            // own methods.
            if (state.CurrentSearchType != 0)
            {
                return;
            }

            NGameObject.NControl.NRankingPopup.Ranking ranking = field.RankingPopup.Control.ranking;
            // The old rows are cleared before the null data check, so a job with no cached data
            // leaves an empty, hidden list.
            ranking.PCList.RemoveAll();
            ranking.PCList.ResetPosition();
            ranking.PCList.Disable();

            string RGB = "[484848]";

            if (null == property.DataList[jobIndex])
            {
                return;
            }

            NGameObject.NControl.NRankingPopup.Total totalData = null;
            int count = 0;
            int renderingCount = 0;
            // This loop assumes DataList[jobIndex] is ordered by ascending RankNum, as
            // SortRankData rebuilds it. Rows below startRank are skipped, and the first row above
            // lastRank ends the loop.
            foreach (KeyValuePair<UInt64, Data> Rank in property.DataList[jobIndex])
            {
                Data rankData = Rank.Value;//해당 Quad에 대한 랭크 전체 데이터
                if (rankData.RankNum < startRank)//해당 Quad의 랭크 데이터가 요청한 데이터가 보다 작은 경우
                {
                    continue;
                }

                if (rankData.RankNum > lastRank)//해당 Quad의 랭크 데이터가 요청한 데이터가 보다 큰 경우
                {
                    break;
                }

                totalData = (NGameObject.NControl.NRankingPopup.Total)ranking.PCList.Add(new UIBase.NComponent.NList.ListItem(), false);

                //순위
                totalData.PCRank.SetText(RGB + (rankData.RankNum + 1), false);
                // The top three zero-based ranks show a medal in place of the number label. The
                // number text set just before stays in the label, so drag paging can still read
                // it.
                switch (rankData.RankNum)
                {
                    case 0:
                        totalData.GoldMedal.Enable();
                        totalData.PCRank.Disable();
                        break;
                    case 1:
                        totalData.SilverMedal.Enable();
                        totalData.PCRank.Disable();
                        break;
                    case 2:
                        totalData.BronzeMedal.Enable();
                        totalData.PCRank.Disable();
                        break;
                    default:
                        break;
                }

                //닉네임
                totalData.PCNickName.SetText(RGB + rankData.NickName, false);
                totalData.CharNo = rankData.CharNo;
                totalData.CharName = rankData.NickName;

                //조회 버튼
                totalData.PCSearchButton.Handler = new NHandler.NControl.NRankingPopup.SearchPCRank();
                totalData.PCSearchButton.SetReturnKey(rankData.CharNo);

                //능력 목록 팝업을 위한 버튼
                totalData.OnSelectButton.Handler = new NHandler.NControl.NRankingPopup.SelectItem();
                totalData.OnSelectButton.SetReturnKey(totalData);

                //채팅 버튼
                Property_Player player = Logic.Static.Entity.User.Property.Player;
                UInt64 charNo = player.CharNo;
                if (charNo != rankData.CharNo)
                {
                    totalData.PCChatDirectButton.Handler = new NHandler.NControl.NRankingPopup.DirectPCChat();
                    totalData.PCChatDirectButton.SetReturnKey(totalData);
                    totalData.ChatButtonOnSprite.Enable();
                    totalData.ChatButtonOffSprite.Disable();
                }
                else
                {
                    // count keeps the position of the player's own row among the rendered rows.
                    // The first scroll type uses it to centre the view. It stays 0 when the player
                    // is not in the range.
                    count = renderingCount;
                    totalData.PCChatDirectButton.Disable();
                    totalData.ChatButtonOnSprite.Disable();
                    totalData.ChatButtonOffSprite.Enable();
                    totalData.OnSelectSprite.Enable();
                }
                ++renderingCount;

                //직업
                Logic.NTable.NFlyweight.NCharacter.Job.Flyweight flyweight = Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container.SearchIndex(rankData.Job);
                ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight job = (ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight)flyweight.pair;
                totalData.SetJopSprite(job.IconName.Value);

                // Level
                totalData.PCLevel.SetText(RGB + rankData.Level, false);

                //GuilderName
                if (true == string.Equals(rankData.GuildName, string.Empty))
                {
                    totalData.PCGuildName.SetText(RGB + "-", false);
                }
                else
                {
                    totalData.PCGuildName.SetText(RGB + rankData.GuildName, false);
                }

                totalData.enabled = true;
            }

            // Scrolling is turned on only when the item count is greater than Interval. With fewer
            // items or an empty list, the view stays fixed.
            if (0 < ranking.PCList.ListItem.Count)
            {
                if (ranking.PCList.Interval >= ranking.PCList.ListItem.Count)
                {
                    ranking.PCList.ScrollView.enabled = false;
                }
                else
                {
                    ranking.PCList.ScrollView.enabled = true;
                }

                ranking.PCList.Sort();
                ranking.PCList.Enable();
            }
            else
            {
                ranking.PCList.Disable();
            }

            //스크롤리스트 위치 설정
            if (null == totalData)
            {
                // With no rows rendered there is no row size to measure, so the position is left
                // as it was reset above.
                return;
            }

            // The distance between two rows is a row's height plus Interval. For example, a height
            // of 60 and an Interval of 4 give 64.
            float distance = totalData.DefaultSize.y + ranking.PCList.Interval;

            if (0 == scrollType)
            {
                //처음 스크롤 리스트 가동
                float Y = distance * count + (distance / 2) - (ranking.PCList.ScrollView.panel.height / 2);
                // For the first draw, Y centres the player's row in the panel. For example, with
                // distance 64, count 10 and panel height 400: 640 + 32 − 200 = 472. A negative
                // result, such as a player near the top or absent, is clamped to 0.
                if (0 > Y)
                {
                    Y = 0;
                }
                ranking.PCList.SetPosition(new Vector2(0, Y));
            }
            else if (1 == scrollType)
            {
                //이전 스크롤리스트 이후 스크롤리스트 가동
                ranking.PCList.SetPosition(new Vector2(0, 0));
            }
            else if (2 == scrollType)
            {
                //이전 스크롤리스트 이게 스크롤리스트 가동
                float Y = (distance * (renderingCount)) - ranking.PCList.ScrollView.panel.height;
                // Going back a page puts the view one panel height before the end of the rendered
                // rows. For example, 10 rows at 64 with a panel of 400 gives 640 − 400 = 240.
                ranking.PCList.SetPosition(new Vector2(0, Y));
            }
        }

       /// <summary>
        /// 플레이어의 순위에 있는 데이터가 출력하고자 하는 데이터의 시작~끝 데이터 사이에 있는지 확인한다.
        /// </summary>
        /// <param name="startRank">출력하고자 하는 데이터의 시작</param>
        /// <param name="lastRank">출력하고자 하는 데이터의 끝</param>
        /// <param name="jobIndex">직업 일치 여부 판단</param>
        /// <returns>조건에 맞는 데이터인 경우 true, 조건에 맞지 않으면 false를 반환한다.</returns>
        public static bool CheckExistRankData(long startRank, long lastRank, int jobIndex)
        {
            Ranking_Property property = Ranking_Property.GetRanking();
            // plus is the next rank expected in an unbroken run that starts at startRank.
            long plus = startRank;
            bool bFindRange = false;

            if (null == property.DataList[jobIndex])
            {
                return false;
            }
            // Sorting first makes the walk below see ranks in ascending order. Without it, cached
            // rows in arrival order would break the run.
            SortRankData(jobIndex);


            foreach (KeyValuePair<UInt64, Data> Rank in property.DataList[jobIndex])
            {
                Data rankData = Rank.Value;

                // The run begins only at a row whose RankNum equals startRank. If startRank is not
                // cached, the loop ends without a match and returns false.
                if (startRank == rankData.RankNum && false == bFindRange)
                {
                    bFindRange = true;
                    plus += 1;
                }
                else if (true == bFindRange)
                {
                    // Each row after the start must be exactly the next rank. The method returns
                    // true once the expected rank equals lastRank. With rows 0, 1, 2 and the range
                    // 0..2, the third row matches and returns true.
                    if (plus == rankData.RankNum)
                    {
                        if (plus == lastRank)
                        {
                            return true;
                        }
                        else
                        {
                            plus += 1;
                            continue;
                        }
                    }
                    else
                    {
                        // Any gap, such as rows 0, 1, 3 for the range 0..3, ends the check as
                        // false so that the missing ranks get requested.
                        return false;
                    }
                }
            }
            // Reached when the data runs out before lastRank. It is also always reached when
            // startRank equals lastRank, because plus is already past lastRank when it is first
            // compared.
            return false;
        }

         /// <summary>
        /// 랭크 데이터가 Dictionary이므로 정렬후 다시 집어 넣어준다.
        /// </summary>
        public static void SortRankData(int jobIndex)
        {
            // Rebuilds one job's cached ranking in ascending RankNum order. CheckExistRankData and
            // SetRankingList both depend on that order.
            Ranking_Property property = Ranking_Property.GetRanking();
            if (null == property.DataList[jobIndex])
            {
                return;
            }

            // OrderBy runs lazily, so the sorted pairs are copied into sortedData before
            // ClearDataList empties the source. Clearing first would leave nothing to enumerate.
            IOrderedEnumerable<KeyValuePair<UInt64, Data>> setList = property.DataList[jobIndex].OrderBy((KeyValuePair<UInt64, Data> node) => node.Value.RankNum);

            var sortedData = new Dictionary<UInt64, Data>();
            foreach (KeyValuePair<UInt64, Data> pair in setList)
            {
                sortedData.Add(pair.Key, pair.Value);
            }

            // After clearing, the sorted rows are added back for this jobIndex only, in ascending
            // rank order.
            property.ClearDataList();
            foreach (KeyValuePair<UInt64, Data> pair in sortedData)
            {
                property.AddRank(jobIndex, pair.Key, pair.Value);
            }
            sortedData.Clear();
            sortedData = null;
        }

        /// <summary>
        /// 스크롤 뷰를 초기화 한다
        /// </summary>
        public static void ReSetScrollView()
        {
            // Does the same clearing as the start of SetRankingList, but without drawing anything
            // afterwards.
            Field field = Static.Instance.Field;
            if (null == field.RankingPopup)
            {
                return;
            }

            NGameObject.NControl.NRankingPopup.Ranking ranking = field.RankingPopup.Control.ranking;
            ranking.PCList.RemoveAll();
            ranking.PCList.ResetPosition();
            ranking.PCList.Disable();
        }
        #endregion
 
        #region guild-related
        /// <summary>
        /// 길드 스크롤 뷰 설정
        /// </summary>
        /// <remarks>
        /// 단지 ScrollList에만 표현해 주고 차후 다시 표현할 때 사라지게 하는 부분
        /// </remarks>
        public static void SetGuildScrollView(long StartRank = 0)
        {
            Ranking_Property property = Ranking_Property.GetRanking();
            RankingState state = property.GetRankingState();

            // Draws only while the guild search is active. Calls made from a drag after the tab
            // has changed are ignored.
            if (state.CurrentSearchType != RankingState.SearchType.SearchType_Guild)
            {
                return;
            }

            Field field = Static.Instance.Field;
            if (null == field.RankingPopup)
            {
                return;
            }

            NGameObject.NControl.NRankingPopup.Ranking guildRanking = field.RankingPopup.Control.ranking;

            //랜더링 출력
            string RGB = "[484848]";
            int renderingCount = 0;
            // GuildRanking is drawn in its stored order, which SortGuildData sets to descending
            // level, with RankNum matching that order.
            foreach (KeyValuePair<UInt64, Data> Guild in property.GuildRanking)
            {
                Data Rank = Guild.Value;

                // A job type of 0 shows every member. Any other value keeps only rows of that
                // exact job.
                if (0 != state.CurrentJobType)
                {
                    //전체가 아닌 특정 직업의 경우
                    if (state.CurrentJobType != Rank.Job)
                    {
                        continue;
                    }
                }

                // StartRank is one-based, while RankNum is zero-based. A StartRank of 0 or 1 skips
                // nothing, and 5 skips the rows with RankNum 0..3.
                if (Rank.RankNum + 1 < StartRank)
                {
                    continue;
                }

                NGameObject.NControl.NRankingPopup.Total totalData
                    = (NGameObject.NControl.NRankingPopup.Total)guildRanking.PCList.Add(new UIBase.NComponent.NList.ListItem(), false);
                totalData.PCRank.SetText(RGB + (Rank.RankNum + 1), false);
                switch (Rank.RankNum)
                {
                    case 0:
                        totalData.GoldMedal.Enable();
                        totalData.PCRank.Disable();
                        break;
                    case 1:
                        totalData.SilverMedal.Enable();
                        totalData.PCRank.Disable();
                        break;
                    case 2:
                        totalData.BronzeMedal.Enable();
                        totalData.PCRank.Disable();
                        break;
                    default:
                        break;
                }

                totalData.PCNickName.SetText(RGB + Rank.NickName, false);
                totalData.CharNo = Rank.CharNo;
                totalData.CharName = Rank.NickName;
                // The level is stored as a ushort, so a level outside 0..65535 would wrap.
                totalData.CharLevel = (ushort)Rank.Level;

                //조회 버튼
                totalData.PCSearchButton.Handler = new NHandler.NControl.NRankingPopup.SearchPCRank();
                totalData.PCSearchButton.SetReturnKey(Rank.CharNo);

                //능력 목록 팝업을 위한 버튼
                totalData.OnSelectButton.Handler = new NHandler.NControl.NRankingPopup.SelectItem();
                totalData.OnSelectButton.SetReturnKey(totalData);

                // The player's own row gets no chat handler and shows the off sprite and the
                // selection sprite. Every other row can open a direct chat.
                Property_Player player = Logic.Static.Entity.User.Property.Player;
                UInt64 charNo = player.CharNo;
                if (charNo != Rank.CharNo)
                {
                    totalData.PCChatDirectButton.Handler = new NHandler.NControl.NRankingPopup.DirectPCChat();
                    totalData.PCChatDirectButton.SetReturnKey(totalData);
                    totalData.ChatButtonOnSprite.Enable();
                    totalData.ChatButtonOffSprite.Disable();
                }
                else
                {
                    totalData.PCChatDirectButton.Disable();
                    totalData.ChatButtonOnSprite.Disable();
                    totalData.ChatButtonOffSprite.Enable();
                    totalData.OnSelectSprite.Enable();
                }

                ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight job
                    = (ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight)
                        Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container.SearchIndex(Rank.Job).pair;

                totalData.SetJopSprite(job.IconName.Value);

                totalData.PCLevel.SetText(RGB + Rank.Level, false);

                // Every guild row shows the user's own guild name rather than a name taken from
                // the row's data. An empty name shows '-'.
                string guildName = Logic.Static.Entity.User.Property.Guilder.Guild.GuildName;
                if (false == string.IsNullOrEmpty(guildName))
                {
                    totalData.PCGuildName.SetText(RGB + guildName, false);
                }
                else
                {
                    totalData.PCGuildName.SetText(RGB + "-", false);
                }

                totalData.enabled = true;
                ++renderingCount;
                // Stops after the configured RenderingCount rows, so a single call never draws
                // more than that many.
                if (renderingCount >= Logic.NConfig.Static.NLogic.Ranking.RenderingCount)
                {
                    break;
                }
            }

            // The same scroll rule as the total list applies here: scrolling stays off unless
            // there are more items than Interval.
            if (0 < guildRanking.PCList.ListItem.Count)
            {
                if (guildRanking.PCList.Interval >= guildRanking.PCList.ListItem.Count)
                {
                    guildRanking.PCList.ScrollView.enabled = false;
                }
                else
                {
                    guildRanking.PCList.ScrollView.enabled = true;
                }
                guildRanking.PCList.Enable();
                guildRanking.PCList.Sort();
            }
            else
            {
                guildRanking.PCList.Disable();
            }

            guildRanking.PCList.Enable();
            guildRanking.PCList.Sort();
        }

        /// <summary>
        /// 길드 랭킹 정렬
        /// </summary>
        public static void SortGuildData()
        {
            Ranking_Property property = Ranking_Property.GetRanking();
            // The copy into sortedData has to happen before GuildRanking.Clear(), because setList
            // enumerates GuildRanking lazily.
            IOrderedEnumerable<KeyValuePair<UInt64, Data>> setList = property.GuildRanking.OrderByDescending((KeyValuePair<UInt64, Data> node) => node.Value.Level);

            var sortedData = new Dictionary<UInt64, Data>();
            // Ranks are handed out from 0 in level order, so the highest level gets RankNum 0 and
            // a gold medal.
            long displayRank = 0;
            foreach (KeyValuePair<UInt64, Data> pair in setList)
            {
                // OrderByDescending keeps equal keys in their original order. With levels 50, 42,
                // 50, the two level-50 entries get ranks 0 and 1 in their original order, and the
                // level-42 entry gets 2.
                pair.Value.RankNum = displayRank;
                ++displayRank;
                sortedData.Add(pair.Key, pair.Value);
            }
  
            // The clear comes after the sorted copy is complete, because setList reads
            // GuildRanking lazily.
            property.GuildRanking.Clear();
            foreach (KeyValuePair<UInt64, Data> pair in sortedData)
            {
                property.AddGuild(pair.Key, pair.Value);
            }
            sortedData.Clear();
            sortedData = null;
        }

        #endregion
 
        #region friend-related
        /// <summary>
        /// 친구 스크롤 뷰 설정
        /// </summary>
        /// <remarks>
        /// 단지 ScrollList에만 표현해 주고 차후 다시 표현할 때 사라지게 하는 부분
        /// </remarks>
        public static void SetFriendScrollView(long StartRank = 0)
        {
            Ranking_Property property = Ranking_Property.GetRanking();
            RankingState state = property.GetRankingState();

            if (state.CurrentSearchType != RankingState.SearchType.SearchType_Friend)
            {
                return;
            }

            Field field = Static.Instance.Field;
            if (null == field.RankingPopup)
            {
                return;
            }

            NGameObject.NControl.NRankingPopup.Ranking friendRanking = field.RankingPopup.Control.ranking;

            //랜더링 출력
            string RGB = "[484848]";
            int renderingCount = 0;
            foreach (KeyValuePair<UInt64, Data> Friend in property.FriendRanking)
            {
                Data Rank = Friend.Value;

                if (0 != state.CurrentJobType)
                {
                    //전체가 아닌 특정 직업의 경우
                    if (state.CurrentJobType != Rank.Job)
                    {
                        continue;
                    }
                }

                if (Rank.RankNum + 1 < StartRank)
                {
                    continue;
                }

                NGameObject.NControl.NRankingPopup.Total totalData
                    = (NGameObject.NControl.NRankingPopup.Total)friendRanking.PCList.Add(new UIBase.NComponent.NList.ListItem(), false);

                totalData.PCRank.SetText(RGB + (Rank.RankNum + 1), false);
                switch (Rank.RankNum)
                {
                    case 0:
                        totalData.GoldMedal.Enable();
                        totalData.PCRank.Disable();
                        break;
                    case 1:
                        totalData.SilverMedal.Enable();
                        totalData.PCRank.Disable();
                        break;
                    case 2:
                        totalData.BronzeMedal.Enable();
                        totalData.PCRank.Disable();
                        break;
                    default:
                        break;
                }

                totalData.PCNickName.SetText(RGB + Rank.NickName, false);
                totalData.CharNo = Rank.CharNo;
                totalData.CharName = Rank.NickName;
                totalData.CharLevel = (ushort)Rank.Level;
                //조회 버튼
                totalData.PCSearchButton.Handler = new NHandler.NControl.NRankingPopup.SearchPCRank();
                totalData.PCSearchButton.SetReturnKey(Rank.CharNo);

                //능력 목록 팝업을 위한 버튼
                totalData.OnSelectButton.Handler = new NHandler.NControl.NRankingPopup.SelectItem();
                totalData.OnSelectButton.SetReturnKey(totalData);

                Property_Player player = Logic.Static.Entity.User.Property.Player;
                UInt64 charNo = player.CharNo;
                if (charNo != Rank.CharNo)
                {
                    totalData.PCChatDirectButton.Handler = new NHandler.NControl.NRankingPopup.DirectPCChat();
                    totalData.PCChatDirectButton.SetReturnKey(totalData);
                    totalData.ChatButtonOnSprite.Enable();
                    totalData.ChatButtonOffSprite.Disable();
                }
                else
                {
                    totalData.PCChatDirectButton.Disable();
                    totalData.ChatButtonOnSprite.Disable();
                    totalData.ChatButtonOffSprite.Enable();
                    totalData.OnSelectSprite.Enable();
                }

                ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight job
                    = (ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight)
                        Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container.SearchIndex(Rank.Job).pair;

                totalData.SetJopSprite(job.IconName.Value);

                totalData.PCLevel.SetText(RGB + Rank.Level, false);

                // Friend rows hide the guild column altogether.
                totalData.PCGuildName.Disable();

                totalData.enabled = true;
                ++renderingCount;
                if (renderingCount >= Logic.NConfig.Static.NLogic.Ranking.RenderingCount)
                {
                    break;
                }
            }

            if (0 < friendRanking.PCList.ListItem.Count)
            {
                if (friendRanking.PCList.Interval >= friendRanking.PCList.ListItem.Count)
                {
                    friendRanking.PCList.ScrollView.enabled = false;
                }
                else
                {
                    friendRanking.PCList.ScrollView.enabled = true;
                }
                friendRanking.PCList.Enable();
                friendRanking.PCList.Sort();
            }
            else
            {
                friendRanking.PCList.Disable();
            }

            friendRanking.PCList.Enable();
            friendRanking.PCList.Sort();
        }

        /// <summary>
        /// 친구 랭킹 정렬
        /// </summary>
        public static void SortFriendData()
        {
            Ranking_Property property = Ranking_Property.GetRanking();
            Property_Player player = Logic.Static.Entity.User.Property.Player;
            UInt64 charNo = player.CharNo;
            // Builds an entry for the player from its name, job index, level and character number,
            // so the player is ranked among its friends. Its RankNum starts at 0 and is replaced
            // below.
            Data myRank = new Data(0, player.CharName, (int)player.Job.Index.Value, (int)player.Level.Level.Index.Value, null, charNo);
            // The player's entry is stored under its own character number, the same key used for
            // friends.
            property.AddFriend(charNo, myRank);
            // Friends and the player are ranked together by level, highest first, with RankNum
            // handed out from 0 in that order. The collection is then cleared and refilled in the
            // new order, as SortGuildData does.
            IOrderedEnumerable<KeyValuePair<UInt64, Data>> setList = property.FriendRanking.OrderByDescending((KeyValuePair<UInt64, Data> node) => node.Value.Level);

            var sortedData = new Dictionary<UInt64, Data>();
            long displayRank = 0;
            foreach (KeyValuePair<UInt64, Data> pair in setList)
            {
                pair.Value.RankNum = displayRank;
                ++displayRank;
                sortedData.Add(pair.Key, pair.Value);
            }

            property.FriendRanking.Clear();
            foreach (KeyValuePair<UInt64, Data> pair in sortedData)
            {
                property.AddFriend(pair.Key, pair.Value);
            }
            sortedData.Clear();
            sortedData = null;
        }
        #endregion
    }
}
