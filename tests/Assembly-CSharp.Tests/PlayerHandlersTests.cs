using Xunit;

namespace AssemblyCSharp.Tests
{
    public class PlayerHandlersTests
    {
        private static string Message()
        {
            return NGameObject.NObject.Static.Instance.Field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text;
        }

        private static int Starts()
        {
            return Play.ServerLines.FindAll(line => line.Contains("CN_EnableControl: Hero1 starts auto play, shown to 0")).Count;
        }

        // The control set's auto hunt button opens the auto play popup; its submit under auto play
        // tells that it is on already and sends nothing, and once the player's own move has ended
        // it, the submit asks the server, whose answer lights the button again.
        [Fact]
        public void AutoHuntButtonStartsAutoPlay()
        {
            Isolated.Run(typeof(PlayerHandlersTests), nameof(AutoHunt));
        }

        private static void AutoHunt()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var button = NGameObject.NObject.Static.Instance.Field.MainInterface.Control.ControlContainer.AutoHuntButton;
                Play.Until(() => button.IsActive, "the join's auto play");
                Play.Wait(30);
                int starts = Starts();
                Play.Tap("AutoHuntButton");
                Play.Until(() => null != UnityEngine.GameObject.Find("SubmitButton"), "the auto play popup");
                Play.Tap("SubmitButton");
                Play.Until(() => Message() == "Auto hunt is on already.", "the in use message");
                Play.Wait(30);
                Assert.Equal(starts, Starts());

                Play.Tap("CloseButton");
                Play.Tap("RightButton", 2);
                Play.Until(() => !Logic.Static.Entity.User.Property.Control.Enable, "the server's stop");
                Play.Wait(10);
                Play.Tap("AutoHuntButton");
                Play.Until(() => null != UnityEngine.GameObject.Find("SubmitButton"), "the auto play popup");
                Play.Tap("SubmitButton");
                Play.Until(() => button.IsActive, "auto play started");
                Play.Until(() => starts + 1 == Starts(), "the server's start");
            }
            finally
            {
                Play.Stop();
            }
        }
        // The main interface's duty alarm shows the day's duties that the server inserted at the
        // join: its arrows step through them, its reward button opens the duty popup on a finished
        // one, and its active button hides and shows the alarm.
        [Fact]
        public void DutyAlarmStepsThroughTheDuties()
        {
            Isolated.Run(typeof(PlayerHandlersTests), nameof(DutyAlarm));
        }

        private static void DutyAlarm()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var field = NGameObject.NObject.Static.Instance.Field;
                var alarm = field.MainInterface.Control.DutyAlarm;
                Play.Until(() => alarm.ParentContainer.activeInHierarchy && "1/1" == alarm.TextStatus.Label.text, "the duty alarm");
                Assert.Equal("Reach a Level", alarm.TextTitle.Label.text);
                Play.Tap("DutyAlarm/BtnRight");
                Play.Until(() => "1/10" == alarm.TextStatus.Label.text, "the second duty");
                Assert.False(alarm.BtnReward.gameObject.activeSelf);
                Play.Tap("DutyAlarm/BtnLeft");
                Play.Until(() => "1/1" == alarm.TextStatus.Label.text, "the first duty again");
                Play.Tap("DutyAlarm/BtnReward");
                Play.Until(() => null != field.CombinedDutyPopup && null != field.CombinedDutyPopup.Control, "the duty popup");

                Play.Tap("DutyAlarm/BtnActive");
                Play.Tap("DutyAlarm/BtnActive");
                Assert.False(alarm.Container.activeSelf);
                Play.Tap("DutyAlarm/BtnActive");
                Assert.True(alarm.Container.activeSelf);
            }
            finally
            {
                Play.Stop();
            }
        }

        private static bool Shown(string text)
        {
            return System.Array.Exists(NGameObject.NObject.Static.Instance.Field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>(), item => item.IsShow && item._text.Label.text == text);
        }

        // The status set's cash and money purchase buttons only tell that the purchase is not ready.
        [Fact]
        public void PurchaseButtonsTellTheyAreNotReady()
        {
            Isolated.Run(typeof(PlayerHandlersTests), nameof(Purchase));
        }

        private static void Purchase()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Tap("MethoPurchaseButton");
                Play.Until(() => Shown("준비중입니다."), "the money notice");
                Play.Until(() => !Shown("준비중입니다."), "the money notice gone");
                Play.Tap("CashPurchaseButton");
                Play.Until(() => Shown("준비중입니다."), "the cash notice");
            }
            finally
            {
                Play.Stop();
            }
        }

        // The side panel container's toggle closes the container of the quest and party panels and
        // opens it again.
        [Fact]
        public void SidePanelToggleClosesAndOpensTheContainer()
        {
            Isolated.Run(typeof(PlayerHandlersTests), nameof(SidePanel));
        }

        private static void SidePanel()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var side = NGameObject.NObject.Static.Instance.Field.MainInterface.Control.SidePanelContainer;
                Assert.True(side.Container.activeSelf);
                Play.Tap("SidePanelContainer/ToggleButton");
                Assert.False(side.Container.activeSelf);
                Assert.False(side.ToggleButton.IsActive);
                Play.Tap("SidePanelContainer/ToggleButton");
                Assert.True(side.Container.activeSelf);
                Assert.True(side.ToggleButton.IsActive);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The main interface's game center button asks the game platform for the achievements;
        // without a platform account it connects none and tells so.
        [Fact]
        public void GameCenterButtonTriesTheGamePlatform()
        {
            Isolated.Run(typeof(PlayerHandlersTests), nameof(GameCenter));
        }

        private static void GameCenter()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Tap("AppleGameCenter");
                Play.Until(() => Shown("Google Play Games could not connect."), "the connection failed message");
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
