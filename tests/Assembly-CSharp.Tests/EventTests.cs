using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class EventTests
    {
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
