/*
 * Fills the player's own rows in the weekly ranking detail view: best record, this week's record,
 * rank and percentile, and the same for last week. SetMyRankInfoData stops early unless the
 * ranking popup, its control and an active detail view exist. It then reads the data from
 * WeeklyRanking.GetRanking and writes each label through AppendColorCode, which prefixes a
 * bracketed color tag.
 */
namespace NGameProcess.NField.NFunction
{
    public static class MurungRankingDetail
    {
        public static void SetMyRankInfoData()
        {
            var field = NGameObject.NObject.Static.Instance.Field;

            // Each guard returns silently, so calling this while the popup is closed or the detail
            // view is hidden changes nothing.
            if (field.RankingPopup == null) return;

            if (null == field.RankingPopup.Control) return;

            var detail = field.RankingPopup.Control.murungRankingDetail;

            if (!detail.isActiveAndEnabled) return;

            Logic.NFeature.NProperty.WeeklyRanking murungRankData = Logic.NFeature.NProperty.WeeklyRanking.GetRanking();
         
            // A true ExistBestRecord shows a dash. The false branch formats BestScore with
            // BestRecord's Minute and Second.
            if (murungRankData.myBestRankingInfo.ExistBestRecord == true)
            {
                detail.BestReCord.SetText(MurungRankingDetail.AppendColorCode(COLOR_TYPE.MYINFO, "-"));
            }
            else
            {
                string bestScore = murungRankData.myBestRankingInfo.BestScore.ToString();
                var playTime = murungRankData.myBestRankingInfo.BestRecord;
                detail.BestReCord.SetText(MurungRankingDetail.AppendColorCode(COLOR_TYPE.MYINFO, bestScore + "층 / " + playTime.Minute + "분 " + playTime.Second + "초"));
            }
            detail.BestReCord.Enable();


            // The search-my-rank button follows this branch. It is disabled when ExistWeekRank is
            // true and dashes are shown, and enabled otherwise.
            if (murungRankData.myCurrentWeeklyRankInfo.ExistWeekRank == true)
            {

                field.RankingPopup.Control.ranking.SearchMyRank.Disable();

                detail.ReCord.SetText(MurungRankingDetail.AppendColorCode(COLOR_TYPE.MYINFO, "-"));
                detail.ReCordRank.SetText(MurungRankingDetail.AppendColorCode(COLOR_TYPE.MYINFO, "-"));
                detail.ReCordPercent.SetText(MurungRankingDetail.AppendColorCode(COLOR_TYPE.MYINFO, "-"));
            }
            else
            {
                field.RankingPopup.Control.ranking.SearchMyRank.Enable();

                string weekScore = murungRankData.myCurrentWeeklyRankInfo.WeekScore.ToString();
                int playTime = murungRankData.myCurrentWeeklyRankInfo.WeekRecord;
                // The shown rank is the stored value plus one, so a stored 0 displays as 1위.
                long weekRank = murungRankData.myCurrentWeeklyRankInfo.WeeklyMyRank + 1;
                long rankTotalCount = murungRankData.myCurrentWeeklyRankInfo.WeeklyRankTotalCount;
                long rankPercent = murungRankData.myCurrentWeeklyRankInfo.RankPercent;

                // WeekRecord packs time as minutes*100 + seconds. For 1234, PlayMin is 12 and
                // PlaySec is 34, shown as 12분 34초.
                int PlayMin = playTime / 100;
                int PlaySec = playTime - (PlayMin * 100);

                detail.ReCord.SetText(MurungRankingDetail.AppendColorCode(COLOR_TYPE.MYINFO, weekScore + "층 / " + PlayMin + "분 " + PlaySec + "초"));
                detail.ReCordRank.SetText(MurungRankingDetail.AppendColorCode(COLOR_TYPE.MYINFO, weekRank + "위"));
                detail.ReCordPercent.SetText(MurungRankingDetail.AppendColorCode(COLOR_TYPE.MYINFO, "상위 " + rankPercent.ToString() + "%"));
            }
            // The labels are enabled whichever branch ran, so the dashes are visible too.
            detail.ReCord.Enable();
            detail.ReCordRank.Enable();
            detail.ReCordPercent.Enable();


            // Formats last week's data the same way as the current week, but this branch leaves
            // the search button unchanged.
            if (murungRankData.myLastWeekRankInfo.ExistWeekRank == true)
            {
                detail.LastReCord.SetText(MurungRankingDetail.AppendColorCode(COLOR_TYPE.MYINFO, "-"));
                detail.LastReCordRank.SetText(MurungRankingDetail.AppendColorCode(COLOR_TYPE.MYINFO, "-"));
                detail.LastReCordPercent.SetText(MurungRankingDetail.AppendColorCode(COLOR_TYPE.MYINFO, "-"));
            }
            else
            {
                string weekScore = murungRankData.myLastWeekRankInfo.WeekScore.ToString();
                int playTime = murungRankData.myLastWeekRankInfo.WeekRecord;
                long weekRank = murungRankData.myLastWeekRankInfo.WeeklyMyRank + 1;
                long rankTotalCount = murungRankData.myLastWeekRankInfo.WeeklyRankTotalCount;
                long rankPercent = murungRankData.myLastWeekRankInfo.RankPercent;

                int PlayMin = playTime / 100;
                int PlaySec = playTime - (PlayMin * 100);

                detail.LastReCord.SetText(MurungRankingDetail.AppendColorCode(COLOR_TYPE.MYINFO, weekScore + "층 / " + PlayMin + "분 " + PlaySec + "초"));
                detail.LastReCordRank.SetText(MurungRankingDetail.AppendColorCode(COLOR_TYPE.MYINFO, weekRank + "위"));
                detail.LastReCordPercent.SetText(MurungRankingDetail.AppendColorCode(COLOR_TYPE.MYINFO, "상위 " + rankPercent.ToString() + "%"));
            }
            detail.LastReCord.Enable();
            detail.LastReCordRank.Enable();
            detail.LastReCordPercent.Enable();
        }

       
        /// <summary>
        /// Prefixes the text with a bracketed hex color tag chosen by type, so MYINFO with "3"
        /// gives "[626262]3". A type with no case leaves the prefix empty and returns the text
        /// unchanged. Guild and Job map to the same tag.
        /// </summary>
        private static string AppendColorCode(COLOR_TYPE type, string appendStr)
        {
            string colorCode = string.Empty;

            switch (type)
            {
                case COLOR_TYPE.Guild:
                    colorCode = "[676767]";
                    break;
                case COLOR_TYPE.Job:
                    colorCode = "[676767]";
                    break;
                case COLOR_TYPE.NickName:
                    colorCode = "[4C4C4C]";
                    break;
                case COLOR_TYPE.Level:
                    colorCode = "[F37200]";
                    break;
                case COLOR_TYPE.MYINFO:
                    colorCode = "[626262]";
                    break;
            }

            appendStr = colorCode + appendStr;

            return appendStr;
        }

        /// <summary>
        /// Level is 0 and the rest follow as 1 to 4; only MYINFO is used in this class.
        /// </summary>
        private enum COLOR_TYPE
        {
            Level = 0,
            Guild,
            Job,
            NickName,
            MYINFO
        }
    }
}
