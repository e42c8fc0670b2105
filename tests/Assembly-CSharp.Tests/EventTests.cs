using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class EventTests
    {
        // A new character's first field entry of the day takes the first day of the new user's
        // attendance (its snail shells into the bag); the menu's event entry opens the combined duty
        // popup on its attendance tab, whose board lists the seven days with today's taken.
        [Fact]
        public void TheFirstEntryOfTheDayTakesTheAttendanceDay()
        {
            Isolated.Run(typeof(EventTests), nameof(Attend));
        }

        private static void Attend()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Assert.True(Play.ServerSaid("Hero1 attends day 1: item 23112 x2"));
                var orangePotion = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(23112);
                Play.Until(() => 2 + 2 == Logic.Static.Entity.User.Bag.SortTree[orangePotion].StackCount, "the day's orange potions in the bag");

                Play.Tap("MenuButton");
                Play.Tap("Event/Button");
                Play.Until(() => null != field.CombinedDutyPopup && null != field.CombinedDutyPopup.Control, "the combined duty popup");
                NGameObject.NControl.NCombinedDuty.NEvent.Attendance attendance = field.CombinedDutyPopup.Control.Event.Attendance;
                Assert.True(attendance.gameObject.activeSelf);
                Assert.True(attendance.Popup.gameObject.activeSelf);
                var days = attendance.Popup.Days;
                Assert.Equal("2", days[0].ItemCount.Label.text);
                Assert.True(days[0].AttendentMark.activeSelf);
                Assert.True(days[0].TodayHighlight.activeSelf);
                Assert.False(days[1].AttendentMark.activeSelf);
                Assert.Equal("100", days[1].ItemCount.Label.text);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The menu's package entry opens the package shop on its level reward tab: the level 1
        // reward is due and taken (its gold leaf to the character), then the level 5 one shows,
        // which the server refuses below that level with its message.
        [Fact]
        public void ALevelRewardIsTakenAtItsLevelAndRefusedBelow()
        {
            Isolated.Run(typeof(EventTests), nameof(TakeLevelRewards));
        }

        private static void TakeLevelRewards()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("MenuButton");
                Play.Tap("Package/Button");
                Play.Until(() => null != field.LevelRewardPopup && null != field.LevelRewardPopup.Control, "the level reward popup");
                NGameObject.NControl.LevelRewardPopup popup = field.LevelRewardPopup.Control;
                Assert.Equal("1", popup.TextLevelGoal.Label.text);

                Play.Tap("BtnLevelReward");
                Play.Until(() => 10 == Logic.Static.Entity.User.Bag.GoldLeaf && "5" == popup.TextLevelGoal.Label.text, "the level 1 reward taken");
                Assert.True(Play.ServerSaid("Hero1 took level reward 24600: gold leaf 10"));

                Play.Tap("BtnLevelReward");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == "Your level is too low for this reward."), "the level message");
                Assert.Equal(10, Logic.Static.Entity.User.Bag.GoldLeaf);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The option window's game center button connects through the sign-in stand-in, which
        // answers that the network is unavailable: the connection failed message shows and the
        // button stays the disconnected one.
        [Fact]
        public void TheGameCenterConnectFailsWithItsMessage()
        {
            Isolated.Run(typeof(EventTests), nameof(ConnectTheGameCenter));
        }

        private static void ConnectTheGameCenter()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("OptionMenu/Button");
                Play.Until(() => null != field.NewOption && null != field.NewOption.Control, "the option window");
                NGameObject.NControl.NNewOption.Info info = field.NewOption.Control.Info;
                Assert.True(info.BtnGoogleGameCenterDisconnected.gameObject.activeSelf);

                Play.Tap("BtnGoogleGameCenterDisconnected");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == "Google Play Games could not connect."), "the connection failed message");
                Assert.True(info.BtnGoogleGameCenterDisconnected.gameObject.activeSelf);
                Assert.False(info.BtnGoogleGameCenterConnected.gameObject.activeSelf);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The option window's coupon button opens the coupon popup; a typed serial that the server
        // stand-in knows gives its money and potions into the bag and the success view shows; the
        // same serial again is refused with its message and the input view stays.
        [Fact]
        public void AKnownCouponIsRewardedOnceAndRefusedAgain()
        {
            Isolated.Run(typeof(EventTests), nameof(UseACoupon));
        }

        private static void UseACoupon()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                long money = Logic.Static.Entity.User.Bag.Money;
                var bluePotion = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(23111);
                int potions = Logic.Static.Entity.User.Bag.SortTree[bluePotion].StackCount;

                Play.Tap("OptionMenu/Button");
                Play.Until(() => null != field.NewOption && null != field.NewOption.Control, "the option window");
                Play.Tap("BtnCoupon");
                Play.Until(() => null != field.CouponPopup && null != field.CouponPopup.Control, "the coupon popup");
                Play.Tap("InputButton");
                Play.Type("WELCOME2024");
                Play.Tap("SubmitButton");
                Play.Until(() => field.CouponPopup.Control.SuccessPopup.activeSelf, "the coupon taken");
                Assert.Equal(money + 1000, Logic.Static.Entity.User.Bag.Money);
                Assert.Equal(potions + 5, Logic.Static.Entity.User.Bag.SortTree[bluePotion].StackCount);
                Play.Tap("BtnConfirm");
                Assert.Null(field.CouponPopup);

                Play.Tap("BtnCoupon");
                Play.Until(() => null != field.CouponPopup && null != field.CouponPopup.Control, "the coupon popup again");
                Play.Tap("InputButton");
                Play.Type("WELCOME2024");
                Play.Tap("SubmitButton");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == "This coupon has been used already."), "the used coupon's message");
                Assert.True(Play.ServerSaid("coupon WELCOME2024 used already"));
                Assert.False(field.CouponPopup.Control.SuccessPopup.activeSelf);
                Assert.Equal(money + 1000, Logic.Static.Entity.User.Bag.Money);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
