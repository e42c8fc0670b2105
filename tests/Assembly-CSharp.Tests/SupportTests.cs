using System.Linq;
using Xunit;
using RewardItem = NGameObject.NControl.NLaunchingEventReward.LaunchingEventRewardItem;

namespace AssemblyCSharp.Tests
{
    public class SupportTests
    {
        private static NGameObject.NControl.NMainInterface.Support Support()
        {
            return NGameObject.NObject.Static.Instance.Field.MainInterface.Control.Support;
        }

        // The main interface's support button slides its panel out and back; without the launching
        // event's content version served, its button stays hidden, as do the attendance menus.
        [Fact]
        public void TheSupportPanelOpensAndCloses()
        {
            Isolated.Run(typeof(SupportTests), nameof(OpenAndClose));
        }

        private static void OpenAndClose()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var support = Support();
                Assert.False(support.LaunchingEvent.Button.gameObject.activeSelf);
                Assert.False(support.AttendantNormal.Button.gameObject.activeSelf);
                Assert.True(support.NaverCafe.Button.gameObject.activeSelf);

                Play.Tap("Support/ActiveButton");
                Assert.True(support.IsActive);
                Play.Until(() => support.Animation.to.x == support.transform.localPosition.x && support.Animation.from.x != support.Animation.to.x, "the panel slid out");

                Play.Tap("Support/ActiveButton");
                Assert.False(support.IsActive);
                Play.Until(() => support.Animation.from.x == support.transform.localPosition.x, "the panel slid back");
            }
            finally
            {
                Play.Stop();
            }
        }

        // With the launching event served, the support panel's launching event button opens its
        // reward popup on the event's tasks; the finished ones are taken (their reward money into the
        // bag, the received stamp shown), the unfinished one's button sends nothing, and a taken
        // one's button no more.
        [Fact]
        public void TheLaunchingEventRewardsTheFinishedTasksOnce()
        {
            Isolated.Run(typeof(SupportTests), nameof(TakeLaunchingRewards));
        }

        private static void TakeLaunchingRewards()
        {
            Play.Start(true, "--contents LaunchingEvent");
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Assert.True(Support().LaunchingEvent.Button.gameObject.activeSelf);
                Play.Until(() => Play.ServerSaid("Launching event: Hero1 has 31001 1/1, 31002 1/1, 31003 1/3"), "the launching event's counts");
                long money = Logic.Static.Entity.User.Bag.Money;

                Play.Tap("Support/ActiveButton");
                Play.Tap("LaunchingEvent/Button");
                Play.Until(() => null != field.LaunchingEventReward && null != field.LaunchingEventReward.Control, "the launching event popup");
                RewardItem[] rows = field.LaunchingEventReward.Control.RewardList.ListItem.Select(row => row.Item as RewardItem).ToArray();
                Assert.Equal(new[] { 31001, 31002, 31003 }, rows.Select(row => row.Task.Index));
                Assert.Equal(new[] { RewardItem.State.MissionComplete, RewardItem.State.MissionComplete, RewardItem.State.Normal }, rows.Select(row => row.state));

                foreach (RewardItem row in rows.Reverse())
                {
                    UnityEngine.Input.Tap(row.ReceiveButton.gameObject, 0);
                    Play.Wait(10);
                }
                // The money comes in a transaction before each answer that stamps its row.
                Play.Until(() => money + 500 == Logic.Static.Entity.User.Bag.Money && rows[0].Stamp.gameObject.activeSelf && rows[1].Stamp.gameObject.activeSelf, "the rewards' money and stamps");
                Assert.Equal(RewardItem.State.Normal, rows[2].state);
                Assert.False(rows[2].Stamp.gameObject.activeSelf);

                UnityEngine.Input.Tap(rows[0].ReceiveButton.gameObject, 0);
                Play.Wait(30);
                Assert.True(Play.ServerSaid("Hero1 took launching event task 31001: 300 money"));
                Assert.Equal(2, Play.ServerLines.Count(line => line.Contains("QA_EventReward")));
                Assert.Equal(money + 500, Logic.Static.Entity.User.Bag.Money);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The support panel's game center button asks for the achievements: not connected, it
        // connects first through the sign-in stand-in, which answers that the network is
        // unavailable, so the connection failed message shows instead of the achievements.
        [Fact]
        public void TheAchievementsButtonConnectsFirstAndFailsWithItsMessage()
        {
            Isolated.Run(typeof(SupportTests), nameof(ShowAchievements));
        }

        private static void ShowAchievements()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("Support/ActiveButton");
                Play.Tap("Support/GoogleDisconnected");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == "Google Play Games could not connect."), "the connection failed message");
                Assert.False(global::Common.SingletonMonoBehaviour<global::NHandler.Main>.Instance.ToyListener.IsGamePlatformConnected());
            }
            finally
            {
                Play.Stop();
            }
        }

        // The support panel's community button opens the community's home page.
        [Fact]
        public void TheCommunityButtonOpensItsHome()
        {
            Isolated.Run(typeof(SupportTests), nameof(OpenCommunity));
        }

        private static void OpenCommunity()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Tap("Support/ActiveButton");
                Play.Tap("NaverCafe/Button");
                Assert.True(NGameProcess.NStatic.NFunction.NaverCafe.IsHomeOpen);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
