/*
 * Drives two shop dialogs on the field and checks that they buy nothing unless confirmed. One
 * opens the cristal charge screen from the gacha shop and orders a product without paying. The
 * other opens the quick shop's buy dialog three times: it closes the first by cancel, the second
 * by the back key, and buys with the third. Purchases are judged on the account's cash or bag
 * money together with the server's log lines.
 */
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class ItemHandlersTests
    {
        // The gacha shop's cristal info button opens the cristal charge screen over the shop, on the
        // account's cristals; its unpaid purchase is ordered from the server and buys nothing.
        [Fact]
        public void TheGachaShopsCristalInfoOpensTheCristalCharge()
        {
            Isolated.Run(typeof(ItemHandlersTests), nameof(GachaCristalInfo));
        }

        private static void GachaCristalInfo()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("GachaShopMenu/Button");
                Play.Until(() => null != field.Gacha && null != field.Gacha.Control, "the gacha shop");
                Play.Tap("ButtonCristalInfo");
                // The charge screen hangs off the static instance, not the field, so the gacha
                // shop on the field can still be checked open beneath it.
                var charge = NGameObject.NObject.NStatic.Static.Instance;
                Play.Until(() => null != charge.CristalCharge && null != charge.CristalCharge.Control, "the cristal charge screen");
                // 300 is the account's cristals as the screen shows them; the same 300 is compared
                // with Account.Cash once the order is placed.
                Assert.Equal("300", charge.CristalCharge.Control.CashText.Label.text);
                Assert.NotNull(field.Gacha);

                Play.Tap("item index:0");
                Play.Until(() => null != charge.PurchasePopup && null != charge.PurchasePopup.Control, "the purchase popup");
                Play.Tap("ConfirmButton");
                Play.Until(() => Play.ServerSaid("QA_Approval: Hero1 orders cristal_100 (100 cristals), order 1"), "the order");
                // The wait leaves time for any grant to land, and the cash staying at 300 shows
                // that the order bought nothing.
                Play.Wait(30);
                Assert.Equal(300, Logic.Static.Entity.Account.Cash);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The quick shop's buy dialog: its cancel closes it and buys nothing, and so does the back
        // key; the dialog opened again still buys the product.
        [Fact]
        public void TheQuickShopsBuyDialogCancelsWithoutBuying()
        {
            Isolated.Run(typeof(ItemHandlersTests), nameof(CancelTheBuyDialog));
        }

        private static void CancelTheBuyDialog()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("QuickShopMenu/Button");
                Play.Until(() => null != UnityEngine.GameObject.Find("Item(Clone)/Card1/BtnInfo"), "the quick shop's products");
                Play.Tap("Item(Clone)/Card1/BtnInfo");
                Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control, "the red potions' item popup");
                Play.Tap("BtnShopBuy/Button");
                Play.Until(() => null != field.BuyItemInfo && null != field.BuyItemInfo.Control, "the buy dialog");
                Play.Tap("Btn_BuyCancel");
                // Asserted straight after the tap with no Until, so the cancel is expected to
                // remove the dialog within the tap itself.
                Assert.Null(field.BuyItemInfo);

                Play.Tap("BtnShopBuy/Button");
                Play.Until(() => null != field.BuyItemInfo && null != field.BuyItemInfo.Control, "the buy dialog again");
                Play.Key(UnityEngine.KeyCode.Escape);
                Play.Until(() => null == field.BuyItemInfo, "the dialog closed by the back key");
                // Money still at 1000 and no buy line in the server log together show that neither
                // close bought anything.
                Play.Wait(30);
                Assert.Equal(1000, Logic.Static.Entity.User.Bag.Money);
                Assert.DoesNotContain(Play.ServerLines, line => line.Contains("QA_ProductListItemBuy"));

                Play.Tap("BtnShopBuy/Button");
                Play.Until(() => null != field.BuyItemInfo && null != field.BuyItemInfo.Control, "the third buy dialog");
                Play.Tap("Btn_Buy");
                // By this run's numbers, 800 is the 1000 start less the red potions' price of 200.
                Play.Until(() => 800 == Logic.Static.Entity.User.Bag.Money, "the red potions bought");
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
