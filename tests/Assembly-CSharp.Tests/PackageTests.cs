using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class PackageTests
    {
        // The menu bar's package entry opens the package window; its monthly entry shows the
        // server's monthly package there at the store's price, whose buy the store cancels (nothing
        // bought, the client's message); paid (the test's own call), the row's cristals are given.
        [Fact]
        public void TheMonthlyPackageIsBoughtOnlyWhenPaid()
        {
            Isolated.Run(typeof(PackageTests), nameof(BuyMonthlyPackage));
        }

        private static void BuyMonthlyPackage()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var statics = NGameObject.NObject.NStatic.Static.Instance;
                Play.Tap("PackageMenu/Button");
                Play.Until(() => null != statics.CombinedPackagePopup && null != statics.CombinedPackagePopup.Control, "the package window");

                Play.Tap("MonthlyPopupMenu/Button");
                Play.Until(() => null != statics.MonthlyPackagePopup && null != statics.MonthlyPackagePopup.Control, "the monthly package popup");
                Assert.Equal("KRW10,890", statics.MonthlyPackagePopup.Control.LayoutArray[0].Products[0].Price.Label.text);

                BuyCancelledThenPaid("Product1/BuyButton", 1300);
                Assert.True(Play.ServerSaid("QA_Approval: Hero1 orders package_monthly (1000 cristals), order 1"));
                Assert.True(Play.ServerSaid("QA_Purchase: Hero1 is paid order 2 for package_monthly (10890 KRW): 1000 cristals, cristals 1300"));
            }
            finally
            {
                AndroidInAppPurchaseManager.Paid = false;
                Play.Stop();
            }
        }

        // The menu bar's level reward entry opens the package window and reads the level rewards:
        // the answer shows the level 1 reward due, and its button takes it; the level reward
        // package's buy is cancelled by the store, and paid gives the row's cristals.
        [Fact]
        public void TheMenuBarsLevelRewardEntryShowsTheRewardDue()
        {
            Isolated.Run(typeof(PackageTests), nameof(ShowLevelRewards));
        }

        private static void ShowLevelRewards()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("LevelRewardPopupMenu/Button");
                Play.Until(() => null != field.LevelRewardPopup && null != field.LevelRewardPopup.Control, "the level reward popup");
                Assert.True(Play.ServerSaid("QA_ReadLevelReward: 0 level rewards taken"));
                Assert.Equal("1", field.LevelRewardPopup.Control.TextLevelGoal.Label.text);

                Play.Tap("BtnLevelReward");
                Play.Until(() => 10 == Logic.Static.Entity.User.Bag.GoldLeaf, "the level 1 reward taken");

                // Its package's buy goes to the store, which cancels it; paid, the row's cristals are given.
                BuyCancelledThenPaid("BtnBuy", 800);
                Assert.True(Play.ServerSaid("QA_Approval: Hero1 orders package_levelreward (500 cristals), order 1"));
            }
            finally
            {
                AndroidInAppPurchaseManager.Paid = false;
                Play.Stop();
            }
        }

        // The menu bar's growth package entry opens the growth package popup on the server's
        // GrowupPackage row at the store's price; its buy is cancelled by the store, and paid (the
        // test's own call) gives the row's cristals.
        [Fact]
        public void TheGrowthPackageIsBoughtOnlyWhenPaid()
        {
            Isolated.Run(typeof(PackageTests), nameof(BuyGrowthPackage));
        }

        private static void BuyGrowthPackage()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var statics = NGameObject.NObject.NStatic.Static.Instance;
                Play.Tap("GrowupPopupMenu/Button");
                Play.Until(() => null != statics.GrowupPackagePopup && null != statics.GrowupPackagePopup.Control, "the growth package popup");
                Assert.Equal("KRW5,390", statics.GrowupPackagePopup.Control.PriceText[0].Label.text);

                BuyCancelledThenPaid("growuppackagepopup(Clone)/Buy1", 800);
                Assert.True(Play.ServerSaid("QA_Purchase: Hero1 is paid order 2 for package_growup (5390 KRW): 500 cristals, cristals 800"));
            }
            finally
            {
                AndroidInAppPurchaseManager.Paid = false;
                Play.Stop();
            }
        }

        // The menu bar's normal package entry lists the server's NormalPackage rows at the store's
        // price; a row's purchase is cancelled by the store, and paid gives the row's cristals.
        [Fact]
        public void ANormalPackageIsBoughtOnlyWhenPaid()
        {
            Isolated.Run(typeof(PackageTests), nameof(BuyNormalPackage));
        }

        private static void BuyNormalPackage()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var statics = NGameObject.NObject.NStatic.Static.Instance;
                Play.Tap("NormalPopupMenu/Button");
                Play.Until(() => null != field.NormalPackagePopup && null != field.NormalPackagePopup.Control, "the normal package popup");
                Assert.Equal("package_normal", field.NormalPackagePopup.PurchaseTree[0].purchase.Code);
                Assert.Single(field.NormalPackagePopup.PurchaseTree);

                BuyCancelledThenPaid("item index:0", 500);
                Assert.True(Play.ServerSaid("QA_Purchase: Hero1 is paid order 2 for package_normal (2420 KRW): 200 cristals, cristals 500"));
            }
            finally
            {
                AndroidInAppPurchaseManager.Paid = false;
                Play.Stop();
            }
        }

        // A package's buy: the store cancels it (nothing bought, the client's message, the cristals
        // as they were); paid (the test's own call), the server gives the row's cristals.
        private static void BuyCancelledThenPaid(string buyButton, long cash)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            var statics = NGameObject.NObject.NStatic.Static.Instance;
            long before = Logic.Static.Entity.Account.Cash;
            Play.Tap(buyButton);
            Play.Until(() => null != statics.PurchasePopup && null != statics.PurchasePopup.Control, "the purchase popup");
            Play.Tap("ConfirmButton");
            Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()
                .Any(item => item._text.Label.text == "The purchase was cancelled: nothing was bought."), "the cancelled message");
            Assert.Equal(before, Logic.Static.Entity.Account.Cash);

            AndroidInAppPurchaseManager.Paid = true;
            Play.Until(() => null == statics.PurchasePopup, "the purchase popup closed");
            Play.Tap(buyButton);
            Play.Until(() => null != statics.PurchasePopup && null != statics.PurchasePopup.Control, "the second purchase popup");
            Play.Tap("ConfirmButton");
            Play.Until(() => cash == Logic.Static.Entity.Account.Cash, "the package's cristals");
        }
    }
}
