using System;
using System.IO;
using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class DojoWeeklyRewardTests
    {
        private static NGameObject.NObject.Field Field()
        {
            return NGameObject.NObject.Static.Instance.Field;
        }

        private static int Count(ushort index)
        {
            Logic.NFeature.NProperty.Bag.Sort sort;
            return Logic.Static.Entity.User.Bag.SortTree.TryGetValue(Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(index), out sort) ? sort.StackCount : 0;
        }

        // The file is this process's own: a test run of another work tree on the machine moves its
        // own server's clock, and neither rewrites nor deletes this one under this run's server.
        private static readonly string clock = Path.Combine(Path.GetTempPath(), "DojoWeeklyRewardTests." + Environment.ProcessId + ".clock");

        // A dojo run, then a week later (the server stand-in's clock moved on by the machine's
        // libfaketime, of the faketime package): the quick contents tell of the reward, the dojo's
        // slot opens the reward popup with last week's rank and reward row (rank 3 of 3: 23112 x3),
        // and its accept takes the items and closes it. The reward is taken once: then the quick
        // contents tell of none, and the slot opens the dojo's lobby.
        [Fact]
        public void AnEndedWeeksRewardIsTakenOnce()
        {
            string lib = Directory.GetDirectories("/usr/lib").Select(dir => Path.Combine(dir, "faketime", "libfaketime.so.1")).FirstOrDefault(File.Exists);
            Assert.True(null != lib, "libfaketime (the faketime package) is not installed");
            File.WriteAllText(clock, "+0\n");
            Environment.SetEnvironmentVariable("LD_PRELOAD", lib);
            Environment.SetEnvironmentVariable("FAKETIME_TIMESTAMP_FILE", clock);
            Environment.SetEnvironmentVariable("FAKETIME_NO_CACHE", "1");
            Environment.SetEnvironmentVariable("FAKETIME_DONT_FAKE_MONOTONIC", "1");
            try
            {
                Isolated.Run(typeof(DojoWeeklyRewardTests), nameof(WeeklyReward));
            }
            finally
            {
                Environment.SetEnvironmentVariable("LD_PRELOAD", null);
                Environment.SetEnvironmentVariable("FAKETIME_TIMESTAMP_FILE", null);
                Environment.SetEnvironmentVariable("FAKETIME_NO_CACHE", null);
                Environment.SetEnvironmentVariable("FAKETIME_DONT_FAKE_MONOTONIC", null);
                File.Delete(clock);
            }
        }

        private static void WeeklyReward()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.OpenQuickContents();
                Play.Tap("MulungDojoSlot/Button");
                Play.Until(() => null != Field().MulungDojo && null != Field().MulungDojo.Control, "the dojo's lobby");
                Play.Tap("mulungdojo(Clone)/StartButton");
                Play.Until(() => "MulungDojo01" == Field().World.Flyweight?.Code && null != Field().MulungDojoPanel, "the dojo's world");
                Play.Tap("mulungdojopanel(Clone)/ExitButton");
                Play.Tap("mulungdojoexitpopup(Clone)/BtnConfirm");
                Play.Until(() => "Field01" == Field().World.Flyweight?.Code && null == Field().MulungDojoPanel, "the field again");
                int held = Count(23112);
                int week = DateTime.Now.Year * 100 + System.Globalization.ISOWeek.GetWeekOfYear(DateTime.Now);

                File.WriteAllText(clock, "+7d\n");
                Play.OpenQuickContents();
                Play.Until(() => Play.ServerSaid("QA_MurungRewardConfirm: Hero1 has a dojo reward to take"), "the reward's question");
                Play.Tap("MulungDojoSlot/Button");
                Logic.NFeature.NProperty.WeeklyRanking ranking = Logic.NFeature.NProperty.WeeklyRanking.GetRanking();
                Play.Until(() => null != Field().MurungRewardPopup?.Control && null != ranking.myMurungReward, "the reward popup");
                Assert.True(Play.ServerSaid("QA_SelectMurungReward: Hero1's dojo reward of week " + week + ": rank type 0, rank 3 of 3, 0F"));
                var reward = ranking.myMurungReward;
                Assert.Equal(3L, reward.Rank);
                Assert.Equal(23112, reward.item.RewardKey);

                Play.Tap("murungrewardpopup(Clone)/Accept");
                Play.Until(() => null == Field().MurungRewardPopup && held + 3 == Count(23112), "the reward taken");
                Assert.True(Play.ServerSaid("QA_AcceptMurungReward: Hero1 takes the dojo reward of week " + week + " (rank 3 of 3): 23112 x3"));

                Play.OpenQuickContents();
                Play.Until(() => Play.ServerSaid("QA_MurungRewardConfirm: Hero1 has no dojo reward to take"), "the reward's second question");
                Play.Tap("MulungDojoSlot/Button");
                Play.Until(() => null != Field().MulungDojo && null != Field().MulungDojo.Control, "the dojo's lobby");
                Assert.Single(Play.ServerLines, line => line.Contains("QA_SelectMurungReward"));
                Assert.Single(Play.ServerLines, line => line.Contains("QA_AcceptMurungReward"));
            }
            finally
            {
                Play.Stop();
            }
        }
    

        // The dojo ranking's detail shows the week's first places (the world's two runners) with
        // their names; the expert tab, run by no one, clears them and gets none.
        [Fact]
        public void TheDojoRankingShowsItsFirstPlaces()
        {
            Isolated.Run(typeof(DojoWeeklyRewardTests), nameof(FirstPlaces));
        }

        private static void FirstPlaces()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.OpenQuickContents();
                Play.Tap("MulungDojoSlot/Button");
                Play.Until(() => null != Field().MulungDojo && null != Field().MulungDojo.Control, "the dojo's lobby");
                Play.Tap("mulungdojo(Clone)/ShowRankingButton");
                Play.Until(() => null != Field().RankingPopup?.Control && 2 == Field().RankingPopup.creatureList?.Count, "the first places");
                NGameObject.NControl.NRankingPopup.MurungRankingDetail detail = Field().RankingPopup.Control.murungRankingDetail;
                Assert.EndsWith("Dojang", detail.NameOne.Label.text);
                Assert.EndsWith("Sabum", detail.NameTwo.Label.text);
                Assert.True(Play.ServerSaid("QA_SelectMurungFromType: Hero1 opens the dojo ranking: rank type 0 job 0: 2 of 2 (1. Dojang 7F 312s, 2. Sabum 4F 405s), the first 2 in view"));

                System.Threading.Thread.Sleep(1100);
                Play.Tap("ranking/MurungTab/Expert");
                // The page's end (SN_MurungStartRendering) ends the search that the tab began.
                Play.Until(() => Play.ServerSaid("QA_SelectMurungFromIndex: rank type 1 job 0: 0 of 0 ()") && NGameObject.NControl.RankingPopup.EState.Complate == Field().RankingPopup.Control.GetNetState(), "the expert ranking");
                Play.Wait(10);
                Assert.Equal(2, Field().RankingPopup.creatureList.Count);
                Assert.All(Field().RankingPopup.creatureList, avatar => Assert.True(null == avatar.GameObject));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
