/*
 * Checks the cristal store's count limit on good 39650. The test finds the good's product card
 * once, by its CristalShopFly index, and reuses it for all three taps. It buys through the item
 * popup and the buy popups twice, checking the server's line each time and then the account's
 * CountLimit stock. On the third attempt the buy button must carry the count-limit end key, show
 * the limit message, and produce no server line for a third count.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class OperatePushTests
    {
        // The cristal store's limited good (count limit 39650: two buys a month, on sale for a week):
        // each buy's SN_CountLimit push stores the account's count, and once it reaches the limit the
        // good's item popup disables its buy, which shows the limit's message and asks the server nothing.
        [Fact]
        public void TheCristalStoreCountsALimitedGoodAndRefusesItOverTheLimit()
        {
            Isolated.Run(typeof(OperatePushTests), nameof(BuyALimitedGoodThrice));
        }

        private static void BuyALimitedGoodThrice()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("ShopMenu/Button");
                NGameObject.NControl.NStore.NCatalog.NProduct.Card card = null;
                // The assignment inside the condition keeps the matching card once one exists.
                // Cards without a CristalShopFly are skipped, so the index is never read from
                // null.
                Play.Until(() => null != (card = Object.FindObjectsOfType<NGameObject.NControl.NStore.NCatalog.NProduct.Card>().FirstOrDefault(c => null != c.CristalShopFly && 39650 == c.CristalShopFly.Index)), "the limited good's card");

                for (int bought = 1; bought <= 2; bought++)
                {
                    Input.Tap(card.BtnInfo.gameObject);
                    Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control, "the good's item popup");
                    Play.Tap("BtnShopBuy/Button");
                    Play.Tap("store(Clone)/PopupItemSelectBuy/BtnBuy");
                    Play.Tap("store(Clone)/PopupItemSelectBuy/PopupItemBuy/BtnConfirm");
                    Play.Until(() => null != GameObject.Find("store(Clone)/PopupItemSelectBuy/PopupItemBuySuccess/BtnConfirm"), "the buy's success");
                    // Each buy costs 20 cristals from 300, so the expected line reads cristals
                    // 280, count 1 on the first pass and cristals 260, count 2 on the second.
                    Assert.True(Play.ServerSaid("Hero1 bought 23111 x3 for 20 cristals, cristals " + (300 - 20 * bought) + ", count " + bought + " of limit 39650 this month"));
                    Play.Tap("store(Clone)/PopupItemSelectBuy/PopupItemBuySuccess/BtnConfirm");
                }
                // StockTree, keyed by the limit's index 39650, holds the count the pushes stored;
                // 2 equals the two buys the limit allows.
                Assert.Equal(2, Logic.Static.Entity.Account.CountLimit.StockTree[39650].count);

                Input.Tap(card.BtnInfo.gameObject);
                Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control, "the good's item popup again");
                // The button's Key is compared, not its label, and the wait lets the popup set
                // that key after it opens.
                Play.Until(() => "ItemINfoPopup_CristalShop_CountLimit_End".Equals(GameObject.Find("BtnShopBuy/Button").GetComponent<UIBase.NComponent.CUIButton>().Key), "the buy disabled by the count limit");
                Play.Tap("BtnShopBuy/Button");
                // Only the first message item, at index 0, is compared, so the limit message must
                // be the one there.
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "You have bought this good as many times as it allows.", "the count limit message");
                // With no select-buy popup and no "count 3 of limit" line, the refused buy never
                // reached the server.
                Assert.Null(GameObject.Find("store(Clone)/PopupItemSelectBuy/BtnBuy"));
                Assert.False(Play.ServerSaid("count 3 of limit"));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
