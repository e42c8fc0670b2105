using System.Linq;
using System.Threading;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class DojoRankingTests
    {
        private static NGameObject.NObject.Field Field()
        {
            return NGameObject.NObject.Static.Instance.Field;
        }

        private static NGameObject.NControl.RankingPopup OpenRanking(int rows)
        {
            Play.OpenQuickContents();
            Play.Tap("MulungDojoSlot/Button");
            Play.Until(() => null != Field().MulungDojo && null != Field().MulungDojo.Control, "the dojo's lobby");
            Play.Tap("mulungdojo(Clone)/ShowRankingButton");
            Play.Until(() => null != Field().RankingPopup && null != Field().RankingPopup.Control
                && rows == Field().RankingPopup.Control.ranking.PCList.ListItem.Count
                && null != Logic.NFeature.NProperty.WeeklyRanking.GetRanking().myCurrentWeeklyRankInfo, "the dojo ranking's rows");
            Play.Wait(5);
            return Field().RankingPopup.Control;
        }

        private static string[] Names(NGameObject.NControl.RankingPopup popup)
        {
            return popup.ranking.PCList.ListItem.Select(item => ((NGameObject.NControl.NRankingPopup.Total)item.Item).PCNickName.Label.text).ToArray();
        }

        // The dojo lobby's ranking button opens the weekly ranking of the beginner dojo: before a run
        // the player's own records show dashes and its rank cannot be searched; after a run it is
        // ranked below the world's runners, its records filled in. The expert tab, where no one has
        // run, asks the server and lists nobody.
        [Fact]
        public void TheDojoRankingListsTheWeeksRuns()
        {
            Isolated.Run(typeof(DojoRankingTests), nameof(Ranking));
        }

        private static void Ranking()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NControl.RankingPopup popup = OpenRanking(2);
                Assert.Equal(new[] { "[484848]Dojang", "[484848]Sabum" }, Names(popup));
                // The player's own record comes with its own answer, after the rows.
                Play.Until(() => "[626262]-" == popup.murungRankingDetail.ReCordRank.Label.text, "the player's own record's dash");
                Assert.False(popup.ranking.SearchMyRank.gameObject.activeSelf);
                Play.Tap("murungRankingDetail/CloseButton");
                Assert.Null(Field().RankingPopup);
                Play.Tap("mulungdojo(Clone)/StartButton");
                Play.Until(() => null != Field().MulungDojoPanel, "the dojo's run");
                Play.Wait(60);
                Play.Tap("mulungdojopanel(Clone)/ExitButton");
                Play.Tap("mulungdojoexitpopup(Clone)/BtnConfirm");
                Play.Until(() => "Field01" == Field().World.Flyweight?.Code && null == Field().MulungDojoPanel, "the field again");

                popup = OpenRanking(3);
                Play.Until(() => "[626262]3위" == popup.murungRankingDetail.ReCordRank.Label.text, "the player's own rank");
                Assert.Equal(new[] { "[484848]Dojang", "[484848]Sabum", "[484848]Hero1" }, Names(popup));
                NGameObject.NControl.NRankingPopup.Total own = (NGameObject.NControl.NRankingPopup.Total)popup.ranking.PCList.ListItem[2].Item;
                Assert.Equal("[484848]0층", own.PCLevel.Label.text);
                Assert.Equal("[626262]상위 100%", popup.murungRankingDetail.ReCordPercent.Label.text);
                Assert.True(popup.ranking.SearchMyRank.gameObject.activeSelf);

                Thread.Sleep(1100);
                Play.Tap("ranking/MurungTab/Expert");
                // The page's end (SN_MurungStartRendering) ends the search that the tab began.
                Play.Until(() => Play.ServerSaid("QA_SelectMurungFromIndex: rank type 1 job 0: 0 of 0 ()") && NGameObject.NControl.RankingPopup.EState.Complate == popup.GetNetState(), "the expert ranking");
                Play.Wait(10);
                Assert.Empty(popup.ranking.PCList.ListItem);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
