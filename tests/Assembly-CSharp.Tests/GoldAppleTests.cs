using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class GoldAppleTests
    {
        // The cristal store's gold apple card opens the gold apple popup; its confirm and purchase buy
        // the ten apples for the account's cristals, and the ten result view lists the drawn items,
        // each with its item's info.
        // Buying them again with the cristals left short opens the not-enough popup and sends nothing.
        [Fact]
        public void GoldApplesAreBoughtForCristalsAndDrawn()
        {
            Isolated.Run(typeof(GoldAppleTests), nameof(GoldApples));
        }

        private static void OpenGoldApples(int goods = 29300)
        {
            Play.Tap("ShopMenu/Button");
            // The store opens with the server's answers (QA_StoreOpen): its card is awaited.
            NGameObject.NControl.NStore.NCatalog.NProduct.Card card = null;
            Play.Until(() => null != (card = UnityEngine.Object.FindObjectsOfType<NGameObject.NControl.NStore.NCatalog.NProduct.Card>()
                .FirstOrDefault(each => null != each.CristalShopFly && goods == each.CristalShopFly.Index)), "the goods' card");
            UnityEngine.Input.Tap(card.BtnInfo.gameObject);
            Play.Wait(30);
            Play.Tap("GoldAppleMainPopup/BtnConfirm");
            Play.Tap("GoldAppleConfirmPopup/BtnPurchase");
        }

        private static void GoldApples()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Tap("RightButton", 2);
                Play.Wait(20);
                OpenGoldApples();
                var field = NGameObject.NObject.Static.Instance.Field;
                Play.Until(() => null != field.GoldApplePopup && NGameObject.NControl.GoldApplePopup.Type.TenResultPopup == field.GoldApplePopup.currentType, "the ten result view");
                Assert.True(Play.ServerSaid("QA_BuyGoldApple: Hero1 buys 10 gold apple(s) of goods 29300 for 200 cristals"));
                Assert.Contains("Potion x5", field.GoldApplePopup.Control.GoldAppleTenResultPopup.TextItems.Label.text);
                Play.Until(() => 100 == Logic.Static.Entity.Account.Cash, "the cristals paid");
                Play.Tap("GoldAppleTenResultPopup/Item2");
                Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control, "the drawn item's popup");

                Play.Tap("GoldAppleTenResultPopup/BtnRepurchase");
                Play.Until(() => null != field.CristalNotEnoughPopup, "the not-enough popup");
                Play.Wait(30);
                Assert.Single(Play.ServerLines.FindAll(line => line.Contains("QA_BuyGoldApple")));
            }
            finally
            {
                Play.Stop();
            }
        }

        // A gold apple coupon in the bag (the Logic sheet's GoldApple.CouponIndex, given on the
        // developer console) pays for the gold apples instead of the cristals.
        [Fact]
        public void AGoldAppleCouponPaysInsteadOfCristals()
        {
            Isolated.Run(typeof(GoldAppleTests), nameof(CouponApples));
        }

        private static void CouponApples()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Tap("RightButton", 2);
                Play.Wait(20);
                Play.OpenConsole();
                Play.Command("Inventory Item 29301 1");
                Play.Until(() => Play.ServerSaid("Item : 29301 x1"), "the coupon given");
                Play.Key(UnityEngine.KeyCode.Escape);
                Play.Wait(30);
                OpenGoldApples();
                var field = NGameObject.NObject.Static.Instance.Field;
                Play.Until(() => null != field.GoldApplePopup && NGameObject.NControl.GoldApplePopup.Type.TenResultPopup == field.GoldApplePopup.currentType, "the ten result view");
                Assert.True(Play.ServerSaid("QA_BuyGoldApple: Hero1 buys 10 gold apple(s) of goods 29300 for 1 coupon(s)"));
                Assert.Equal(300, Logic.Static.Entity.Account.Cash);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The single gold apple shows its one drawn item on the single result view, whose info opens
        // the item's popup and whose close closes the gold apple popup.
        [Fact]
        public void OneGoldAppleShowsItsItem()
        {
            Isolated.Run(typeof(GoldAppleTests), nameof(OneApple));
        }

        private static void OneApple()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Tap("RightButton", 2);
                Play.Wait(20);
                OpenGoldApples(29301);
                var field = NGameObject.NObject.Static.Instance.Field;
                Play.Until(() => null != field.GoldApplePopup && NGameObject.NControl.GoldApplePopup.Type.OneResultPopup == field.GoldApplePopup.currentType, "the single result view");
                Assert.True(Play.ServerSaid("QA_BuyGoldApple: Hero1 buys 1 gold apple(s) of goods 29301 for 30 cristals"));
                Assert.EndsWith("Potion x5", field.GoldApplePopup.Control.GoldAppleOneResultPopup.TextItem.Label.text);
                Play.Tap("GoldAppleOneResultPopup/BtnItemInfo");
                Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control, "the drawn item's popup");
                Play.Tap("GoldAppleOneResultPopup/BtnClose");
                Assert.Null(field.GoldApplePopup);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
