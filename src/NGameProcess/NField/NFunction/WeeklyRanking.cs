/*
 * Drives the weekly ranking popup, which lists ranked characters filtered by a rank type
 * (Beginner, Expert, Master) and a job index, with job index 0 standing for the all-jobs entry.
 * Init wires up the tabs, buttons and job selector once the popup exists, and hooks OnDragFinished
 * to the character list's scroll view. Rows come from per-job dictionaries held by the ranking
 * property. SortRankData orders them by zero-based RankNum, CheckExistRankData tests whether a
 * gap-free range is cached, and SetRankingList rebuilds the visible rows for a range and positions
 * the view. When a drag past either end finds the next range missing, a request is sent instead of
 * a redraw, while ChangeSelectJob and SetRankTab keep labels, tabs and the my-rank button in line
 * with the ranking state.
 */
namespace NGameProcess.NField.NFunction
{
    using Swift.Infra.NFlyweight;
    using UnityEngine;
    using System.Collections.Generic;
    using System.Linq;
    using Logic.NFeature.NProperty;
    using Logic.NTable.NFlyweight.NCharacter;
    using ClientLogic.Table.NFlyweight.NLanguage;

    public static class WeeklyRanking
    {
        /// <summary>
        /// Does nothing unless the field's ranking popup exists. Order matters: the tab is reset to
        /// Beginner and its handler linked before Open, and the job selector is filled last, then
        /// sorted and hidden.
        /// </summary>
        public static void Init(NGameObject.NObject.NField.NControl.RankingPopup objectControl)
        {
            var fieldObject = NGameObject.NObject.Static.Instance.Field;
            if (null == fieldObject.RankingPopup)
                return;

            var fieldControl = fieldObject.RankingPopup.Control;

            fieldControl.ranking.MurungTab.Enable();
            fieldControl.ranking.MurungScrollLabel.SetActive(true);

            // 탭 기본 상태 초기화
            fieldControl.ranking.SetMurungTab(NGameObject.NControl.NRankingPopup.Ranking.MurungETab.Beginner);

            // 탭 버튼 핸들러 연결
            NGameObject.NObject.Static.Instance.Field.RankingPopup.Control.ranking.MurungTab.Link(new NGameProcess.NField.NHandler.NControl.NWeeklyRanking.MurungTab());

            // 주간 랭킹 창 열기
            fieldControl.ranking.Open();
            // Paging happens when a drag ends: OnDragFinished checks where the list was released
            // to decide whether to load earlier or later ranks.
            fieldControl.ranking.PCList.ScrollView.onDragFinished += OnDragFinished;

            fieldControl.ranking.SearchJob.Handler = new NGameProcess.NField.NHandler.NControl.NWeeklyRanking.MurungSearchJob();
            fieldControl.ranking.SearchMyRank.Handler = new NGameProcess.NField.NHandler.NControl.NWeeklyRanking.MurungSearchMyRank();

            // 상세정보창 초기화
            fieldControl.murungRankingDetail.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NRankingPopup.Close();
            fieldControl.murungRankingDetail.RewardButton.Handler = new NGameProcess.NField.NHandler.NControl.NRankingPopup.CallMurungRewardInfo();

            // 타입 핸들러 연결 - 전체
            var murungJobTotal = fieldControl.ranking.JobSelectList.Add(new UIBase.NComponent.NList.ListItem(), false) as NGameObject.NControl.NRankingPopup.Job;
            murungJobTotal.JobIndex = 0;    // 타입 인덱스
            murungJobTotal.JobName.SetText("[898888]전체선택", false);
            murungJobTotal.JobButton.Handler = new NGameProcess.NField.NHandler.NControl.NWeeklyRanking.MurungSelectJob();
            murungJobTotal.JobButton.SetReturnKey(murungJobTotal);
            murungJobTotal.OnSelectSprite.Disable();
            murungJobTotal.enabled = true;

            // 타입 핸들러 연결 - 직업별
            var jobTable = Job.Static.Instance;

            foreach (var row in jobTable.Container)
            {
                var jobFlyweight = row as Job.Flyweight;
                // Jobs whose race is flagged inactive get no entry in the selector.
                if (false == jobFlyweight.Race.Flyweight.Active.Value)
                    continue;

                // Name and index come from the client-side pair row, and this Index is the same
                // value ChangeSelectJob later passes to SearchIndex.
                var pair = jobFlyweight.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
                var workMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(pair.JobName.Value);
                var murungJob = fieldControl.ranking.JobSelectList.Add(new UIBase.NComponent.NList.ListItem(), false) as NGameObject.NControl.NRankingPopup.Job;
                murungJob.JobIndex = pair.Index.Value;    // 타입 인덱스
                murungJob.JobName.SetText("[898888]" + workMessage, false);
                murungJob.JobButton.Handler = new NGameProcess.NField.NHandler.NControl.NWeeklyRanking.MurungSelectJob();
                murungJob.JobButton.SetReturnKey(murungJob);
                murungJob.OnSelectSprite.Disable();
                murungJob.enabled = true;
            }

            // The count is at least one here, because the all-jobs row is added unconditionally.
            if (0 < fieldControl.ranking.JobSelectList.ListItem.Count)
                fieldControl.ranking.JobSelectList.Sort();

            fieldControl.ranking.JobSelectList.Disable();
        }

        /// <summary>
        /// Loads the neighbouring block of ranks when the list is released past an edge. It reads
        /// the rank of the current first or last row back from that row's label and checks whether
        /// the next ScrollNextSearchCount ranks beyond it are cached. It then either redraws from
        /// the cache through SetRankingList or, if CanUseRequest allows, sends
        /// QA_SelectMurungFromIndex. It works on the rank and job type stored in the ranking state,
        /// not on parameters.
        /// </summary>
        public static void OnDragFinished()
        {
            var fieldObject = NGameObject.NObject.Static.Instance.Field;
            var fieldControl = fieldObject.RankingPopup.Control.ranking;
            // CalculateConstrainOffset returns the offset needed to pull the content back inside
            // the panel, so its sign shows which edge was overshot; a zero y means the list was
            // released within bounds and nothing loads.
            Vector3 DragEndPos = fieldControl.PCList.ScrollView.panel.CalculateConstrainOffset(fieldControl.PCList.ScrollView.bounds.min, fieldControl.PCList.ScrollView.bounds.max);

            var rankingProperty = Logic.NFeature.NProperty.WeeklyRanking.GetRanking();
            var rankState = rankingProperty.GetRankingState();

            var isTotalTypes = fieldControl.PCList.GetComponents<NGameObject.NControl.NRankingPopup.Total>();

            var murungPCList = fieldControl.PCList.ListItem;

            if (DragEndPos.y > 0f)
            {
                /// 맨 위에까지 드래그한 경우
                var beginnerRank = murungPCList[0].Item as NGameObject.NControl.NRankingPopup.Total;
                // The label holds the colour prefix followed by RankNum + 1, as written in
                // SetRankingList. Splitting on ']' and subtracting 1 therefore recovers the
                // zero-based RankNum: "[484848]11" gives 10. Medal rows keep this text even though
                // their label is disabled.
                string[] splitResult = beginnerRank.PCRank.Label.text.Split(']');
                long beforeRank = long.Parse(splitResult[1]) - 1;

                // A beforeRank of 0 means the top row is already the first rank, so there is
                // nothing earlier to load.
                if (0 < beforeRank)
                {
                    // Targets the ranks just above the top row, clamped at 0. With beforeRank 10
                    // and a count of 20 the start is 10 - 1 - 20 = -11, which is clamped to 0, so
                    // ranks 0 to 9 are checked.
                    long firstSearchRank = beforeRank - 1 - Logic.NConfig.Static.NLogic.Ranking.ScrollNextSearchCount;
                    if (0 > firstSearchRank)
                        firstSearchRank = 0;

                    // Earlier ranks are drawn with scroll type 2, which puts the view at the
                    // bottom of the new list, next to where the old list began.
                    if (CheckExistRankData(firstSearchRank, beforeRank - 1, rankState.CurrentJobType, rankState.CurrentRankType))
                        SetRankingList(2, firstSearchRank, beforeRank - 1, rankState.CurrentJobType, rankState.CurrentRankType);
                    else
                    {
                        // On a cache miss this branch sends 1 with beforeRank, while the bottom
                        // branch sends 0 with lastRank.
                        if (fieldObject.RankingPopup.CanUseRequest())
                            Logic.NPerform.NGame.NWeeklyRanking.QA_SelectMurungFromIndex.Send(rankState.CurrentRankType, rankState.CurrentJobType, 1, beforeRank);
                    }
                }
            }
            else if (DragEndPos.y < 0f)
            {
                /// 맨 아래까지 드래그한 경우
                var expertRank = murungPCList.Last().Item as NGameObject.NControl.NRankingPopup.Total;
                string[] splitResult = expertRank.PCRank.Label.text.Split(']');
                // Same label parsing as the top case, here giving the zero-based RankNum of the
                // last row.
                long lastRank = long.Parse(splitResult[1]) - 1;

                // Checks the ScrollNextSearchCount ranks after the last row. For lastRank 29 and a
                // count of 20 that is ranks 30 to 49, and they are drawn with scroll type 1, at
                // the top of the new list.
                if (CheckExistRankData(lastRank + 1, lastRank + Logic.NConfig.Static.NLogic.Ranking.ScrollNextSearchCount, rankState.CurrentJobType, rankState.CurrentRankType))
                    SetRankingList(1, lastRank + 1, lastRank + Logic.NConfig.Static.NLogic.Ranking.ScrollNextSearchCount, rankState.CurrentJobType, rankState.CurrentRankType);
                else
                {
                    if (fieldObject.RankingPopup.CanUseRequest())
                        Logic.NPerform.NGame.NWeeklyRanking.QA_SelectMurungFromIndex.Send(rankState.CurrentRankType, rankState.CurrentJobType, 0, lastRank);
                }
            }
        }

        /// <summary>
        /// Returns true only when the cached list for rankType and jobIndex holds every rank from
        /// startRank to lastRank without a gap. It sorts the list, then walks it: the entry equal
        /// to startRank starts the run, each later entry must equal the next expected rank, and
        /// reaching lastRank succeeds. For start 5 and last 7, ranks 5, 6, 7 return true, while
        /// ranks 5, 6, 8 return false at 8.
        /// </summary>
        public static bool CheckExistRankData(long startRank, long lastRank, int jobIndex, int rankType)
        {
            var rankingValue = Logic.NFeature.NProperty.WeeklyRanking.GetRanking();
            long value = startRank;
            bool progress = false;

            Dictionary<ulong, Logic.NFeature.NProperty.WeeklyRanking.Data>[] currentMurungList = null;
            if (rankType == (int)Logic.NFeature.NProperty.WeeklyRanking.RankingType.Beginner)
                currentMurungList = rankingValue.BeginnerRankingList;
            else if (rankType == (int)Logic.NFeature.NProperty.WeeklyRanking.RankingType.Expert)
                currentMurungList = rankingValue.ExpertRankingList;
            else if (rankType == (int)Logic.NFeature.NProperty.WeeklyRanking.RankingType.Master)
                currentMurungList = rankingValue.MasterRankingList;

            // A null slot means nothing has been cached for that job under this rank type.
            if (null == currentMurungList[jobIndex])
                return false;

            // The walk below relies on entries enumerating in ascending RankNum, which
            // SortRankData produces by re-adding them in that order.
            SortRankData(jobIndex, rankType);

            foreach (var pair in currentMurungList[jobIndex])
            {
                var murungPC = pair.Value;
                if (startRank == murungPC.RankNum && false == progress)
                {
                    progress = true;
                    value++;
                }
                else if (true == progress)
                {
                    if (value == murungPC.RankNum)
                    {
                        if (value == lastRank)
                            return true;
                        value++;
                    }
                    else
                        return false;
                }
            }

            // Reaching the end without hitting lastRank means the range is only partly cached, or
            // startRank was never found.
            return false;
        }

        /// <summary>
        /// Stores the rank type in the ranking state and switches the tab. The int is cast straight
        /// to MurungETab, so both must use the same numbering.
        /// </summary>
        public static void SetRankTab(int rankType)
        {
            var fieldObject = NGameObject.NObject.Static.Instance.Field;
            if (null == fieldObject.RankingPopup)
                return;

            var rankingProperty = Logic.NFeature.NProperty.WeeklyRanking.GetRanking();
            var rankState = rankingProperty.GetRankingState();
            rankState.SetRankType(rankType);

            fieldObject.RankingPopup.Control.ranking.SetMurungTab((NGameObject.NControl.NRankingPopup.Ranking.MurungETab)rankType);
        }

        /// <summary>
        /// Rebuilds the list from the cached rows whose RankNum lies in startRank to lastRank
        /// inclusive. scrollType picks the final position: 0 centres the player's own row, 1 goes
        /// to the top, 2 to the bottom, and any other value keeps the reset position. The list is
        /// cleared and hidden first, so a missing job slot leaves it empty.
        /// </summary>
        public static void SetRankingList(int scrollType, long startRank, long lastRank, int jobIndex, int rankType)
        {
            var fieldObject = NGameObject.NObject.Static.Instance.Field;
            if (null == fieldObject.RankingPopup)
                return;

            var rankingProperty = Logic.NFeature.NProperty.WeeklyRanking.GetRanking();
            var rankState = rankingProperty.GetRankingState();
            var fieldControl = fieldObject.RankingPopup.Control.ranking;
            fieldControl.PCList.RemoveAll();
            fieldControl.PCList.ResetPosition();
            fieldControl.PCList.Disable();

            string fontColor = "[484848]";
            Dictionary<ulong, Logic.NFeature.NProperty.WeeklyRanking.Data>[] currentMurungList = null;
            if (rankType == (int)Logic.NFeature.NProperty.WeeklyRanking.RankingType.Beginner)
                currentMurungList = rankingProperty.BeginnerRankingList;
            else if (rankType == (int)Logic.NFeature.NProperty.WeeklyRanking.RankingType.Expert)
                currentMurungList = rankingProperty.ExpertRankingList;
            else if (rankType == (int)Logic.NFeature.NProperty.WeeklyRanking.RankingType.Master)
                currentMurungList = rankingProperty.MasterRankingList;

            if (null == currentMurungList[jobIndex])
            {
                return;
            }

            NGameObject.NControl.NRankingPopup.Total totalObject = null;
            int ownerPos = 0;
            int arrayCount = 0;

            foreach (var pair in currentMurungList[jobIndex])
            {
                var murungPC = pair.Value;
                // This skip-then-break filter assumes ascending RankNum order, as left by
                // SortRankData.
                if (murungPC.RankNum < startRank)
                    continue;
                else if (murungPC.RankNum > lastRank)
                    break;

                totalObject = fieldControl.PCList.Add(new UIBase.NComponent.NList.ListItem(), false) as NGameObject.NControl.NRankingPopup.Total;
                // The label shows RankNum + 1 after the colour prefix. OnDragFinished parses this
                // text back, so the format must stay prefix, ']', number.
                totalObject.PCRank.SetText(fontColor + (murungPC.RankNum + 1), false);
                // Ranks 0 to 2 show a medal instead of the number, but the text is still set
                // because OnDragFinished reads it.
                switch (murungPC.RankNum)
                {
                    case 0:
                        totalObject.GoldMedal.Enable();
                        totalObject.PCRank.Disable();
                        break;
                    case 1:
                        totalObject.SilverMedal.Enable();
                        totalObject.PCRank.Disable();
                        break;
                    case 2:
                        totalObject.BronzeMedal.Enable();
                        totalObject.PCRank.Disable();
                        break;
                }
                totalObject.PCNickName.SetText(fontColor + murungPC.NickName, false);
                totalObject.CharNo = murungPC.CharNo;
                totalObject.CharName = murungPC.NickName;

                totalObject.PCSearchButton.Handler = new NGameProcess.NField.NHandler.NControl.NRankingPopup.SearchPCRank();
                totalObject.PCSearchButton.SetReturnKey(murungPC.CharNo);

                totalObject.OnSelectButton.Handler = new NGameProcess.NField.NHandler.NControl.NRankingPopup.SelectItem();
                totalObject.OnSelectButton.SetReturnKey(totalObject);

                var characterProperty = Logic.Static.Entity.User.Property.Player;
                var charNo = characterProperty.CharNo;      /// 나의 캐릭번호 
                // Other players' rows get a working direct-chat button; the player's own row gets
                // the off sprite and a highlighted background instead.
                if (charNo != murungPC.CharNo)
                {
                    totalObject.PCChatDirectButton.Handler = new NGameProcess.NField.NHandler.NControl.NRankingPopup.DirectPCChat();
                    totalObject.PCChatDirectButton.SetReturnKey(totalObject);

                    totalObject.ChatButtonOnSprite.Enable();
                    totalObject.ChatButtonOffSprite.Disable();
                }
                else
                {
                    // ownerPos counts rows added in this call, not RankNum, so it is the row's
                    // slot in the list used for centring; it stays 0 if the player is outside the
                    // range.
                    ownerPos = arrayCount;
                    totalObject.PCChatDirectButton.Disable();
                    totalObject.ChatButtonOnSprite.Disable();
                    totalObject.ChatButtonOffSprite.Enable();
                    totalObject.OnSelectSprite.Enable();        /// 나의 캐릭터인 경우 바탕화면이 나온다
                }

                ++arrayCount;

                // The job icon is looked up by the entry's Job index through the client pair row,
                // as in Init.
                var flyweight = Job.Static.Instance.Container.SearchIndex(murungPC.Job);
                var pair2 = flyweight.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
                totalObject.SetJopSprite(pair2.IconName.Value);

                totalObject.PCLevel.SetText(fontColor + murungPC.Score + "층", false);

                // Record packs time as minutes * 100 + seconds, with seconds padded to two digits:
                // 1234 shows as 12:34 and 1205 as 12:05.
                int recordMin = murungPC.Record / 100;
                int recordSec = murungPC.Record - recordMin * 100;
                if (10 > recordSec)
                    totalObject.PCGuildName.SetText(fontColor + recordMin.ToString() + ":0" + recordSec.ToString(), false);
                else
                    totalObject.PCGuildName.SetText(fontColor + recordMin.ToString() + ":" + recordSec.ToString(), false);

                totalObject.enabled = true;
            }

            if (0 < fieldControl.PCList.ListItem.Count)
            {
                // Scrolling is switched off when the row count does not exceed Interval.
                if (fieldControl.PCList.Interval >= fieldControl.PCList.ListItem.Count)
                    fieldControl.PCList.ScrollView.enabled = false;
                else
                    fieldControl.PCList.ScrollView.enabled = true;

                fieldControl.PCList.Sort();
                fieldControl.PCList.Enable();
            }
            else
            {
                fieldControl.PCList.Disable();
            }

            // No row was added, so there is no row size to measure and no position to set.
            if (null == totalObject)
            {
                return;
            }

            // Row pitch is the last added row's height plus Interval, and the math below treats
            // every row as this height.
            float itemSize = totalObject.DefaultSize.y + fieldControl.PCList.Interval;
            // Centring example: itemSize 60, ownerPos 10 and a panel 300 high give 600 + 30 - 150
            // = 480. Rows near the top give a negative result, which is clamped to 0.
            if (scrollType == 0)
            {
                // 중앙으로 스크롤 뷰 이동
                float maxScrollHeight = itemSize * ownerPos + (itemSize / 2) - (fieldControl.PCList.ScrollView.panel.height / 2);
                if (0f > maxScrollHeight)
                    maxScrollHeight = 0f;
                fieldControl.PCList.SetPosition(new Vector2(0f, maxScrollHeight));
            }
            else if (scrollType == 1)
            {
                // 맨 위로 스크롤 뷰 이동
                fieldControl.PCList.SetPosition(new Vector2(0f, 0f));
            }
            else if (scrollType == 2)
            {
                // 맨 아래로 스크롤 뷰 이동
                float maxScrollHeight = itemSize * arrayCount - fieldControl.PCList.ScrollView.panel.height;
                // The bottom position is the total height minus the panel height, so 20 rows of 60
                // in a 300-high panel give 900; unlike the centring branch, this is not clamped.
                fieldControl.PCList.SetPosition(new Vector2(0f, maxScrollHeight));
            }
        }

        /// <summary>
        /// Reorders the cached dictionary for one job and rank type by ascending RankNum, comparing
        /// rank types here as 0, 1 and 2 where the other methods use RankingType values. It copies
        /// the entries in order into a new dictionary, calls ClearDataList, then re-adds each entry
        /// through the add method that matches rankType.
        /// </summary>
        public static void SortRankData(int jobIndex, int rankType)
        {
            var rankingProperty = Logic.NFeature.NProperty.WeeklyRanking.GetRanking();

            Dictionary<ulong, Logic.NFeature.NProperty.WeeklyRanking.Data>[] currentMurungList = null;
            if (0 == rankType)
                currentMurungList = rankingProperty.BeginnerRankingList;
            else if (1 == rankType)
                currentMurungList = rankingProperty.ExpertRankingList;
            else if (2 == rankType)
                currentMurungList = rankingProperty.MasterRankingList;

            if (null == currentMurungList[jobIndex])
                return;

            // 랭킹 번호 오름차순으로 정렬
            var orderQuery = from node in currentMurungList[jobIndex]
                             orderby node.Value.RankNum
                             select node;

            // The LINQ query is deferred and reads the live dictionary, so it is materialized into
            // sortDic before ClearDataList runs.
            var sortDic = new Dictionary<ulong, Logic.NFeature.NProperty.WeeklyRanking.Data>();
            foreach (var node in orderQuery)
            {
                sortDic.Add(node.Key, node.Value);
            }

            rankingProperty.ClearDataList();
            foreach (var murungPC in sortDic)
            {
                if (0 == rankType)
                    rankingProperty.AddBeginner(jobIndex, murungPC.Key, murungPC.Value);
                else if (1 == rankType)
                    rankingProperty.AddExpert(jobIndex, murungPC.Key, murungPC.Value);
                else if (2 == rankType)
                    rankingProperty.AddMaster(jobIndex, murungPC.Key, murungPC.Value);
            }

            sortDic.Clear();
            sortDic = null;
        }

        /// <summary>
        /// Refreshes the job selector label and the my-rank search button after a job change. The
        /// button is disabled first. It is enabled again only when the view shows all jobs or the
        /// player's own job, and either there is no my-rank info or that info has ExistWeekRank
        /// false and the same rank type as the view.
        /// </summary>
        public static void ChangeSelectJob()
        {
            var rankingProperty = Logic.NFeature.NProperty.WeeklyRanking.GetRanking();
            var rankState = rankingProperty.GetRankingState();

            var fieldObject = NGameObject.NObject.Static.Instance.Field;
            if (null == fieldObject.RankingPopup)
                return;

            var fieldControl = fieldObject.RankingPopup.Control;
            if (null == fieldControl)
                return;

            if (0 == rankState.CurrentJobType)
                fieldControl.ranking.JobSelectText.SetText("[898888]전체선택", false);
            else
            {
                var flyweight = Job.Static.Instance.Container.SearchIndex(rankState.CurrentJobType);
                var pair = flyweight.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
                var workMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(pair.JobName.Value);
                fieldControl.ranking.JobSelectText.SetText("[898888]" + workMessage, false);
            }

            // 내 랭킹 검색 초기화 
            fieldObject.RankingPopup.Control.ranking.SearchMyRank.Disable();

            if (null != rankingProperty.myCurrentWeeklyRankInfo)
            {
                if (true == rankingProperty.myCurrentWeeklyRankInfo.ExistWeekRank)
                    return;
            }

            if (null != rankingProperty.myCurrentWeeklyRankInfo)
            {
                if (rankState.CurrentRankType != rankingProperty.myCurrentWeeklyRankInfo.RankType)
                    return;
            }

            // 현재 보는 리스트가 자신의 직업일때만 나의 랭킹 검색 등록
            var characterProperty = Logic.Static.Entity.User.Property.Player;
            ushort jobIndex = characterProperty.Job.Index.Value;
            // Job type 0 lists every job, so it counts as including the player's own.
            if (rankState.CurrentJobType != jobIndex && rankState.CurrentJobType != 0)
                return;

            fieldObject.RankingPopup.Control.ranking.SearchMyRank.Enable();
        }

        /// <summary>
        /// Empties, rewinds and hides the character list, the same steps SetRankingList takes
        /// before filling it.
        /// </summary>
        public static void ReSetScrollView()
        {
            var fieldObject = NGameObject.NObject.Static.Instance.Field;
            if (null == fieldObject.RankingPopup)
                return;

            var fieldControl = fieldObject.RankingPopup.Control.ranking;
            fieldControl.PCList.RemoveAll();
            fieldControl.PCList.ResetPosition();
            fieldControl.PCList.Disable();
        }
    }
}
