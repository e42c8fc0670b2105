/*
 * Drives the ranking window through the running game. Each public test hands one private static
 * scenario to Isolated.Run by name. Each scenario starts play, enters the field as Hero1, opens
 * the window from its menu and waits for the single row the ranking returns. It then checks
 * labels, tabs, server lines and the rankings kept by the ranking property. Play.Stop sits in a
 * finally block, so every scenario stops play even when an assertion throws.
 */
using System.Linq;
using System.Threading;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class RankingTests
    {
        // The main interface's ranking menu opens the ranking window, whose list shows the world's
        // characters ranked by the server stand-in, and its detail the first place. Searching the player's own rank again before the
        // wait has passed shows the ranking notice and asks nothing; after the wait it asks the server.
        [Fact]
        public void TheRankingListsTheWorldAndWaitsBetweenSearches()
        {
            // nameof keeps the name passed to Isolated.Run in step with the private method if that
            // method is renamed.
            Isolated.Run(typeof(RankingTests), nameof(OpenTheRanking));
        }

        // The job list narrows the ranking to the chosen job, asked of the server; the friend tab ranks
        // the player among its friends (none: the player alone), and without a guild the guild tab is
        // hidden.
        [Fact]
        public void TheRankingIsNarrowedByJobAndTab()
        {
            Isolated.Run(typeof(RankingTests), nameof(ChooseJobAndTab));
        }

        private static void ChooseJobAndTab()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("RankingMenu/Button");
                // The window, its control and exactly one row must all exist before any row is
                // read. Only Hero1 is ranked, so one row is the full list.
                Play.Until(() => null != field.RankingPopup && null != field.RankingPopup.Control
                    && 1 == field.RankingPopup.Control.ranking.PCList.ListItem.Count, "the ranking's rows");
                NGameObject.NControl.NRankingPopup.Ranking ranking = field.RankingPopup.Control.ranking;
                // Index 2 of the tab objects is the guild tab, which is hidden because Hero1 has
                // no guild.
                Assert.False(ranking.Tab.arrObj[2].activeSelf);

                // Opening the window already searched, so more than a second must pass before the
                // job search. Otherwise the search would be held back by the wait between
                // searches.
                Thread.Sleep(1100);
                Play.Tap("ranking/SearchJob");
                // Single throws unless exactly one job in the list has index 1, so a missing or
                // duplicated job fails here.
                NGameObject.NControl.NRankingPopup.Job warrior = ranking.JobSelectList.ListItem
                    .Select(item => (NGameObject.NControl.NRankingPopup.Job)item.Item).Single(job => 1 == job.JobIndex);
                UnityEngine.Input.Tap(warrior.JobButton.gameObject);
                // The server line shows the request went out for job 1. The Complate state shows
                // the answer has reached the popup before the list is checked.
                Play.Until(() => Play.ServerSaid("job 1 from rank 1: 1 of 1 (1. Hero1 Lv1 0 exp)")
                    && NGameObject.NControl.RankingPopup.EState.Complate == field.RankingPopup.Control.GetNetState(), "the warriors' ranking");
                // The ranking state's current job takes the chosen job's index. The list's caption
                // copies the chosen job's name label.
                Assert.Equal(1, Logic.NFeature.NProperty.Ranking.GetRanking().GetRankingState().CurrentJobType);
                Assert.Equal(warrior.JobName.Label.text, ranking.JobSelectText.Label.text);
                Assert.Single(ranking.PCList.ListItem);

                Play.Tap("ranking/Tab/Friend");
                // Assert.Single checks that the friend tab holds exactly one row and also returns
                // it. With no friends, that row is Hero1.
                NGameObject.NControl.NRankingPopup.Total row = (NGameObject.NControl.NRankingPopup.Total)Assert.Single(ranking.PCList.ListItem).Item;
                Assert.Equal("[484848]Hero1", row.PCNickName.Label.text);
            }
            finally
            {
                Play.Stop();
            }
        }

        // A row's chat button whispers to its character, but the player's own row offers none; the
        // detail's close button closes the window and lets its rankings go.
        [Fact]
        public void TheOwnRowOffersNoChatAndTheWindowCloses()
        {
            Isolated.Run(typeof(RankingTests), nameof(CloseTheRanking));
        }

        private static void CloseTheRanking()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("RankingMenu/Button");
                Play.Until(() => null != field.RankingPopup && null != field.RankingPopup.Control
                    && 1 == field.RankingPopup.Control.ranking.PCList.ListItem.Count, "the ranking's rows");
                NGameObject.NControl.NRankingPopup.Total own = (NGameObject.NControl.NRankingPopup.Total)field.RankingPopup.Control.ranking.PCList.ListItem[0].Item;
                // The own row hides its direct chat button and shows the off sprite in its place.
                Assert.False(own.PCChatDirectButton.gameObject.activeSelf);
                Assert.True(own.ChatButtonOffSprite.gameObject.activeSelf);
                // GameObject.Find returns only active objects. A null here means no row in the
                // list has an active chat button at this path.
                Assert.Null(UnityEngine.GameObject.Find("Item(Clone)/PCChatDirectButton"));

                Play.Tap("rankingDetail/CloseButton");
                // Closing the detail clears the field's reference to the window at once, with no
                // wait.
                Assert.Null(field.RankingPopup);
                // Closing the window empties the first data list of the ranking property.
                Assert.Empty(Logic.NFeature.NProperty.Ranking.GetRanking().DataList[0]);
            }
            finally
            {
                Play.Stop();
            }
        }

        private static void OpenTheRanking()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

                Play.Tap("RankingMenu/Button");
                Play.Until(() => null != field.RankingPopup && null != field.RankingPopup.Control
                    && 1 == field.RankingPopup.Control.ranking.PCList.ListItem.Count, "the ranking's rows");
                NGameObject.NControl.NRankingPopup.Total row = (NGameObject.NControl.NRankingPopup.Total)field.RankingPopup.Control.ranking.PCList.ListItem[0].Item;
                // Each label text carries a bracketed colour prefix, so the expected strings
                // include it: rank 1, name Hero1, level 1.
                Assert.Equal("[484848]1", row.PCRank.Label.text);
                Assert.Equal("[484848]Hero1", row.PCNickName.Label.text);
                Assert.Equal("[484848]1", row.PCLevel.Label.text);
                // The row's character number matches the logged-in player's, which makes this the
                // player's own row.
                Assert.Equal(Logic.Static.Entity.User.Property.Player.CharNo, row.CharNo);
                // The server line records one ranked character out of one: Hero1 at level 1 with 0
                // exp.
                Assert.True(Play.ServerSaid("Hero1 opens the ranking: 1 of 1 (1. Hero1 Lv1 0 exp)"));
                NGameObject.NControl.NRankingPopup.RankingDetail detail = field.RankingPopup.Control.rankingDetail;
                // The detail's info is awaited separately before the first place's labels are
                // read.
                Play.Until(() => null != detail.info, "the first place's detail");
                Assert.Equal("[4C4C4C]Hero1", detail.NameOne.Label.text);
                Assert.Equal("[F37200]Lv.1", detail.LevelOne.Label.text);
                // The sub job label shows a dash for Hero1.
                Assert.Equal("[676767]-", detail.SubJobOne.Label.text);
                Assert.True(detail.SearchOne.gameObject.activeSelf);

                // This search comes within the wait after the window's opening. It therefore opens
                // the ranking notice instead of asking the server.
                Play.Tap("ranking/SearchMyRank");
                Play.Until(() => null != field.RankingNoticePopup && null != field.RankingNoticePopup.Control, "the ranking notice");
                // Accept closes the notice, and the field's reference to it is null right after.
                Play.Tap("Accept");
                Assert.Null(field.RankingNoticePopup);

                // Sleeping 1100 ms passes the wait, so the next search reaches the server.
                Thread.Sleep(1100);
                Play.Tap("ranking/SearchMyRank");
                // The line shows the own-rank search goes out for job 0, the ranking's job before
                // any job is chosen.
                Play.Until(() => Play.ServerSaid("Hero1 is rank 1 of 1 in job 0: 1 rows"), "the search of the player's rank");
                Play.Until(() => NGameObject.NControl.RankingPopup.EState.Complate == field.RankingPopup.Control.GetNetState(), "the search's end");
                // No notice appears this time, because the search was allowed.
                Assert.Null(field.RankingNoticePopup);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
