/*
 * Walks the dojo ranking's reward info end to end. The test opens the dojo lobby from the quick
 * contents, then its ranking popup, and taps the reward button twice, checking that the rewards
 * are asked of the server once. It then checks the popup's tabs and close button. The reward rows
 * arrive in WeeklyRanking's MurungRewardInfo, keyed by dojo index, which the test reads directly.
 */
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class DojoRewardTests
    {
        private static NGameObject.NObject.Field Field()
        {
            return NGameObject.NObject.Static.Instance.Field;
        }

        // The dojo ranking's reward button opens the reward info on its beginner tab, which reads the
        // dojo's rewards (the server's MulungDojoReward rows) once: a second tap while it is open asks
        // nothing more. Its expert tab shows the expert frame, and its close button closes it.
        [Fact]
        public void TheRewardInfoReadsTheDojosRewardsOnce()
        {
            Isolated.Run(typeof(DojoRewardTests), nameof(RewardInfo));
        }

        private static void RewardInfo()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.OpenQuickContents();
                Play.Tap("MulungDojoSlot/Button");
                Play.Until(() => null != Field().MulungDojo && null != Field().MulungDojo.Control, "the dojo's lobby");
                Play.Tap("mulungdojo(Clone)/ShowRankingButton");
                Play.Until(() => null != Field().RankingPopup && null != Field().RankingPopup.Control, "the dojo ranking");

                Play.Tap("murungRankingDetail/RewardButton");
                // The second tap comes at once, before the rewards arrive; the single request line
                // later shows it asked nothing more.
                Play.Tap("murungRankingDetail/RewardButton");
                Logic.NFeature.NProperty.WeeklyRanking ranking = Logic.NFeature.NProperty.WeeklyRanking.GetRanking();
                // The ranking is fetched once, and the condition re-reads its MurungRewardInfo
                // until the reply has filled three rows.
                Play.Until(() => null != ranking.MurungRewardInfo && 3 == ranking.MurungRewardInfo.Count, "the dojo's rewards");
                Play.Wait(10);
                Assert.True(Play.ServerSaid("QA_SelectMurungRewardInfo"));
                // Single fails on zero or on two requests, so the double tap must have read the
                // rewards once.
                Assert.Single(Play.ServerLines, line => line.Contains("QA_SelectMurungRewardInfo"));
                Logic.NFeature.NProperty.WeeklyRanking.MurungRewardInfoData first = ranking.MurungRewardInfo[32000];
                Assert.Equal(1L, first.Rank);
                Assert.Equal(23104, first.item.RewardKey);
                Assert.Equal(10, first.itemOne.RewardValue);
                // A key of 0 shows that row 32002 has no itemOne reward.
                Assert.Equal(0, ranking.MurungRewardInfo[32002].itemOne.RewardKey);

                NGameObject.NControl.MurungRewardInfoPopup popup = Field().MurungRewardInfoPopup.Control;
                Assert.True(popup.BeginnerFrame.activeSelf);
                Play.Tap("Tab/Expert");
                Assert.True(popup.ExpertFrame.activeSelf);
                Assert.False(popup.BeginnerFrame.activeSelf);
                Play.Tap("murungrewardinfopopup(Clone)/Close");
                // Closing sets the field's popup reference to null, not only hides the popup.
                Assert.Null(Field().MurungRewardInfoPopup);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
