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
        /// SN_StartRender hands its total and chunk counts under these names; the list is drawn
        /// the way the tabs draw it, from the first rank of the job chosen on the popup.
        /// </summary>
        public void OnSetRankingList(ushort scrollType, ushort jobType)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.RankingPopup || null == field.RankingPopup.Control)
                return;

            RankingState state = Logic.NFeature.NProperty.Ranking.GetRanking().GetRankingState();
            if (RankingState.SearchType.SearchType_Total == state.CurrentSearchType)
                Ranking.SetRankingList(1, 0, Logic.NConfig.Static.NLogic.Ranking.ScrollNextSearchCount, state.CurrentJobType);
            else if (RankingState.SearchType.SearchType_Friend == state.CurrentSearchType)
                Ranking.SetFriendScollView(0);
            else if (RankingState.SearchType.SearchType_Guild == state.CurrentSearchType)
                Ranking.SetGuildScollView(0);
        }

        /// <summary>
        /// The reply carries no start rank, so the list is drawn the way the Murung tabs draw it,
        /// from the first rank.
        /// </summary>
        public void OnSetMurungRankingList(int scrollType, int jobType, int rankType)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.RankingPopup || null == field.RankingPopup.Control)
                return;

            WeeklyRanking.SetRankingList(1, 0, Logic.NConfig.Static.NLogic.Ranking.ScrollNextSearchCount, jobType, rankType);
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
