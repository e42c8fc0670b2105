using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class PurchaseTests
    {
        // The not-enough popup's charge opens the cristal charge screen on the store's listing of the
        // server's cristal products; a product's purchase is approved by the server and cancelled by
        // the store (nothing bought, the client's message); paid (the test's own call), its receipt
        // gives the account the product's cristals, which the screen shows.
        [Fact]
        public void TheCristalChargeBuysCristalsOnlyWhenPaid()
        {
            Isolated.Run(typeof(PurchaseTests), nameof(ChargeCristals));
        }

        private static void ChargeCristals()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("ShopMenu/Button");
                Play.Until(() => null != field.Store && null != field.Store.Control && null != GameObject.Find("Item(Clone)/Card3/BtnInfo"), "the store's cristal goods");
                Play.Tap("Item(Clone)/Card3/BtnInfo");
                Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control, "the elixir's item popup");
                Play.Tap("BtnShopBuy/Button");
                Play.Tap("store(Clone)/PopupItemSelectBuy/BtnBuy");
                Play.Tap("store(Clone)/PopupItemSelectBuy/PopupCrystalNotEnough/BtnConfirm");
                var charge = NGameObject.NObject.NStatic.Static.Instance;
                Play.Until(() => null != charge.CristalCharge && null != charge.CristalCharge.Control, "the cristal charge screen");
                Assert.Equal(2, charge.CristalCharge.PurchaseTree.Count);
                Assert.Equal("KRW1,320", charge.CristalCharge.PurchaseTree[0].localProduct.LocalizedPrice);
                // A product the store does not list opens no purchase popup, so the listed one still opens.
                NGameProcess.NStatic.NFunction.PurchasePopup.Open(charge.CristalCharge.PurchaseTree[0].product, charge.CristalCharge.PurchaseTree[0].purchase, null);
                Assert.Null(charge.PurchasePopup);

                Play.Tap("item index:0");
                Play.Until(() => null != charge.PurchasePopup && null != charge.PurchasePopup.Control, "the purchase popup");
                Play.Tap("ConfirmButton");
                NGameObject.NControl.NSystemMessage.MsgItem[] messages = null;
                Play.Until(() => 0 < (messages = field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()).Length
                    && messages[0]._text.Label.text == "The purchase was cancelled: nothing was bought.", "the cancelled message");
                Assert.True(Play.ServerSaid("QA_Approval: Hero1 orders cristal_100 (100 cristals), order 1"));
                Assert.Equal(300, Logic.Static.Entity.Account.Cash);

                AndroidInAppPurchaseManager.Paid = true;
                Play.Until(() => null == charge.PurchasePopup, "the purchase popup closed");
                Play.Tap("item index:1");
                Play.Until(() => null != charge.PurchasePopup && null != charge.PurchasePopup.Control, "the second purchase popup");
                Play.Tap("ConfirmButton");
                Play.Until(() => 800 == Logic.Static.Entity.Account.Cash, "the paid cristals");
                Assert.True(Play.ServerSaid("QA_Purchase: Hero1 is paid order 2 for cristal_500 (6490 KRW): 500 cristals, cristals 800"));
                Play.Until(() => 0 == AndroidInAppPurchaseManager.Client.Inventory.Purchases.Count, "the purchase consumed");
                // The shown cristals count up to the new sum on the clock (Unity's realtime).
                Play.Until(() => "800" == charge.CristalCharge.Control.CashText.Label.text, "the cristals shown");
            }
            finally
            {
                AndroidInAppPurchaseManager.Paid = false;
                Play.Stop();
            }
        }

        // The package menu's first package tab offers the server's first package at the store's
        // price; its buy and the purchase popup's confirm, paid, give the package's cristals.
        [Fact]
        public void TheFirstPackageIsBoughtWhenPaid()
        {
            Isolated.Run(typeof(PurchaseTests), nameof(BuyFirstPackage));
        }

        private static void BuyFirstPackage()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var statics = NGameObject.NObject.NStatic.Static.Instance;
                Play.Tap("MenuButton");
                Play.Tap("Package/Button");
                Play.Until(() => null != statics.CombinedPackagePopup && null != statics.CombinedPackagePopup.Control, "the package popup");
                var tabs = statics.CombinedPackagePopup.Control.VerticalTabList;
                Play.Until(() => 2 == tabs.Count, "the first package's tab");
                Input.Tap((tabs.ListItem[1].Item as NGameObject.NControl.NCombinedPackagePopup.CombinedPackagePopupVerticalTabItem).Button.gameObject);
                Play.Until(() => null != statics.FirstPackagePopup && null != statics.FirstPackagePopup.Control, "the first package popup");
                Assert.Equal("KRW3,630", statics.FirstPackagePopup.Control.PriceText.Label.text);

                AndroidInAppPurchaseManager.Paid = true;
                Play.Tap("firstpackagepopup(Clone)/BuyButton");
                Play.Until(() => null != statics.PurchasePopup && null != statics.PurchasePopup.Control, "the purchase popup");
                Play.Tap("ConfirmButton");
                Play.Until(() => 600 == Logic.Static.Entity.Account.Cash, "the package's cristals");
                Assert.True(Play.ServerSaid("QA_Purchase: Hero1 is paid order 1 for package_first (3630 KRW): 300 cristals, cristals 600"));
            }
            finally
            {
                AndroidInAppPurchaseManager.Paid = false;
                Play.Stop();
            }
        }
    }
}
