/*
 * Checks the event coin shop's daily limit from the client side: the first buy of the limited red
 * potion goes to the server and stores the pushed count, and the second is refused before any buy
 * dialog or request. The shells paying for it come from a console command, and the same info
 * button is tapped for both attempts.
 */
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class WorldPushTests
    {
        // The shell trader's red potions are limited to one buy a day (their EventCountLimit row):
        // the buy's SN_EventCountLimit push stores the account's count, so the next buy of them
        // shows the game's message and asks the server nothing.
        [Fact]
        public void TheEventCoinShopCountsALimitedGoodAndRefusesItOverTheLimit()
        {
            Isolated.Run(typeof(WorldPushTests), nameof(BuyALimitedGoodTwice));
        }

        private static void BuyALimitedGoodTwice()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                Play.Command("Inventory Item 23120 5");
                // 5 shells are added and the server reports 8 in total; the buy then spends 2 of
                // them and leaves 6.
                Play.Until(() => Play.ServerSaid("Item : 23120 x8"), "the shells given");
                Play.CloseConsole();
                Play.Until(() => null != GameObject.Find("Npc_EventCoin"), "the shell trader");
                Play.Tap("Npc_EventCoin");
                Play.Until(() => null != field.EventCoinShop && null != field.Bag && null != field.Bag.Control, "the event coin shop and its bag");
                // The red potion is the first row of the buy list; its info button is kept for
                // both attempts.
                var redPotion = field.EventCoinShop.ItemShop.PageBuy.BuyItemList.ListItem[0].Item as NGameObject.NControl.NTransactionSet.NItemShop.Item;

                Input.Tap(redPotion.Btn_Info.gameObject);
                Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control, "the red potion's item popup");
                Play.Tap("BtnShopBuy/Button");
                Play.Until(() => null != field.BuyItemInfo && null != field.BuyItemInfo.Control, "the buy dialog");
                Play.Tap("Btn_Buy");
                // The wait needs the count stored under limit 39300 and the buy dialog closed, so
                // the count checked below is 1.
                Play.Until(() => Logic.Static.Entity.Account.EventCountLimit.StockTree.ContainsKey(39300) && null == field.BuyItemInfo, "the limit's count");
                Assert.True(Play.ServerSaid("Hero1 bought 23300 x2 for 2 of 23120, 6 left, event count 1 of limit 39300 today"));
                Assert.Equal(1, Logic.Static.Entity.Account.EventCountLimit.StockTree[39300].count);

                // All item popups are closed first, so the popup waited for next comes from the
                // second tap.
                NGameProcess.NField.NFunction.NItemPopup.ItemPopup.CloseAll();
                Input.Tap(redPotion.Btn_Info.gameObject);
                Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control, "the red potion's item popup again");
                Play.Tap("BtnShopBuy/Button");
                // The refusal shows as the first system message; the buy dialog must stay closed
                // and the server must not log a second event count.
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "You have bought this item as many times as the event allows.", "the count limit message");
                Assert.Null(field.BuyItemInfo);
                Assert.False(Play.ServerSaid("event count 2"));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
