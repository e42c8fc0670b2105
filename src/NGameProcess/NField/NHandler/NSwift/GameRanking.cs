using EState = NGameObject.NControl.RankingPopup.EState;
using Ranking = NGameProcess.NField.NFunction.Ranking;
using WeeklyRanking = NGameProcess.NField.NFunction.WeeklyRanking;
using MurungRankingDetail = NGameProcess.NField.NFunction.MurungRankingDetail;
using RankingState = Logic.NFeature.NProperty.Ranking.RankingState;

namespace NGameProcess.NField.NHandler.NSwift
{
    /// <summary>
    /// Ranking replies. The ranking popup shows its searching indicator from the send of a request
    /// (OnSearching) until the reply ends it (OnComplete or OnError), and draws the rows the
    /// replies have stored in the ranking property.
    /// </summary>
    class GameRanking : Logic.NEvent.IGameRanking
    {
        public GameRanking()
        { }

        /// <summary>
        /// SN_StartRender ends a page of SN_RankList rows: they move from the received rows into
        /// the ranking of their job, and the list draws them as scrollType says (0 the first page,
        /// about the player's row; 1 a next page; 2 a previous one). A page without rows leaves the
        /// list as it is.
        /// </summary>
        public void OnSetRankingList(ushort scrollType, ushort jobType)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.RankingPopup || null == field.RankingPopup.Control)
                return;

            Logic.NFeature.NProperty.Ranking property = Logic.NFeature.NProperty.Ranking.GetRanking();
            RankingState state = property.GetRankingState();
            if (RankingState.SearchType.SearchType_Total == state.CurrentSearchType)
            {
                if (0 == property.DummyList.Count)
                    return;
                long startRank = long.MaxValue;
                long lastRank = long.MinValue;
                foreach (Logic.NFeature.NProperty.Ranking.Data data in property.DummyList)
                {
                    property.AddRank(jobType, data.CharNo, data);
                    startRank = System.Math.Min(startRank, data.RankNum);
                    lastRank = System.Math.Max(lastRank, data.RankNum);
                }
                property.DummyList.Clear();
                Ranking.SortRankData(jobType);
                Ranking.SetRankingList(scrollType, startRank, lastRank, jobType);
            }
            else if (RankingState.SearchType.SearchType_Friend == state.CurrentSearchType)
                Ranking.SetFriendScrollView(0);
            else if (RankingState.SearchType.SearchType_Guild == state.CurrentSearchType)
                Ranking.SetGuildScrollView(0);
        }

        /// <summary>
        /// SN_MurungStartRendering ends a page of SN_MurungRankList rows (it hands its week and page
        /// size in the places of scrollType and rankType): the rows move from the received rows
        /// into the ranking of the rank type the popup shows and of their job, and the list draws
        /// them from the top. A page without rows leaves the list as it is.
        /// </summary>
        public void OnSetMurungRankingList(int scrollType, int jobType, int rankType)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.RankingPopup || null == field.RankingPopup.Control)
                return;

            Logic.NFeature.NProperty.WeeklyRanking property = Logic.NFeature.NProperty.WeeklyRanking.GetRanking();
            int currentRankType = property.GetRankingState().CurrentRankType;
            if (0 == property.DummyList.Count)
                return;
            long startRank = long.MaxValue;
            long lastRank = long.MinValue;
            foreach (Logic.NFeature.NProperty.WeeklyRanking.Data data in property.DummyList)
            {
                if ((int)Logic.NFeature.NProperty.WeeklyRanking.RankingType.Beginner == currentRankType)
                    property.AddBeginner(jobType, data.CharNo, data);
                else if ((int)Logic.NFeature.NProperty.WeeklyRanking.RankingType.Expert == currentRankType)
                    property.AddExpert(jobType, data.CharNo, data);
                else
                    property.AddMaster(jobType, data.CharNo, data);
                startRank = System.Math.Min(startRank, data.RankNum);
                lastRank = System.Math.Max(lastRank, data.RankNum);
            }
            property.DummyList.Clear();
            WeeklyRanking.SortRankData(jobType, currentRankType);
            WeeklyRanking.SetRankingList(1, startRank, lastRank, jobType, currentRankType);
        }

        public void OnCompleteTopUserSearchView(Logic.NConfig.UserView.Info info, long rank)
        {
            NGameProcess.NField.NFunction.RankingPopup.RankAvatarLoad(info, rank);
        }

        /// <summary>
        /// Base.OnAck has already shown the server's error; the search ends so a new request may
        /// be sent.
        /// </summary>
        public void OnError(uint errorCode)
        {
            SetNetState(EState.Complate);
        }

        public void OnComplete()
        {
            SetNetState(EState.Complate);
        }

        /// <summary>
        /// A request went out: the popup shows it is searching, and CanUseRequest counts its wait
        /// from now.
        /// </summary>
        public void OnSearching()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.RankingPopup)
                return;

            field.RankingPopup.lastSendTick = Logic.Static.Entity.ServerTick;
            SetNetState(EState.Searching);
        }

        public void OnSetMurungMyInfo()
        {
            MurungRankingDetail.SetMyRankInfoData();
        }

        public void OnSetMurungRewardInfo()
        {
            MurungRankingDetail.SetMyRankInfoData();
        }

        public void OnSetMurungReward(int rewardCoin, int receiveReward, bool ExistRewardInfo, int RankType, long WeeklyMyRank)
        {
            MurungRankingDetail.SetMyRankInfoData();
        }

        public void OnIsAccpetMurungReward(bool isPossibleReceiveReward)
        {
            NGameProcess.NField.NFunction.QuickContentsPopup.Open(isPossibleReceiveReward);
            MurungRankingDetail.SetMyRankInfoData();
        }

        /// <summary>
        /// The reward has been taken: its popup closes and the detail shows the new state.
        /// </summary>
        public void OnAcceptMurungReward()
        {
            NGameProcess.NField.NFunction.MurungRewardPopup.Close();
            MurungRankingDetail.SetMyRankInfoData();
        }

        private static void SetNetState(EState state)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.RankingPopup || null == field.RankingPopup.Control)
                return;

            field.RankingPopup.Control.SetNetState(state);
        }
    }
}
