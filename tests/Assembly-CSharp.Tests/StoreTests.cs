/*
 * Runs one shop scenario in an isolated run: the fact hands BuyInTheItemShop to Isolated.Run,
 * which starts play, enters the field as Hero1 and then drives the UI by tapping object paths and
 * polling with Play.Until. The red potion is bought first, so the elixir check starts from 950
 * money rather than 1000. The rows list is read once and reused for both goods. Play.Stop in the
 * finally block ends the session even when an assertion throws.
 */
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class StoreTests
    {
        // The main interface's item shop: its goods are listed from the shop table, a good's item
        // popup opens the buy dialog, and the buy reaches the server stand-in, which takes the price
        // from the character's money and puts the item into the bag; a good dearer than the money
        // left shows the game's message and opens no buy dialog.
        [Fact]
        public void TheItemShopSellsForMoneyAndRefusesTooDearGoods()
        {
            Isolated.Run(typeof(StoreTests), nameof(BuyInTheItemShop));
        }

        private static void BuyInTheItemShop()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Assert.Equal(1000, Logic.Static.Entity.User.Bag.Money);

                Play.Tap("EtcShopMenu/Button");
                Play.Until(() => null != field.Shop && null != field.Bag && null != field.Bag.Control, "the item shop and its bag");
                var rows = field.Shop.ItemShop.PageBuy.BuyItemList.ListItem;
                Assert.Equal(3, rows.Count);
                var redPotion = rows[0].Item as NGameObject.NControl.NTransactionSet.NItemShop.Item;
                Assert.Equal("Red Potion", redPotion.Name.Label.text);
                // This price of 50 is what the later checks subtract: 1000 - 50 = 950.
                Assert.Equal(50, redPotion.OriginMetho);

                TapRow(redPotion);
                Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control, "the red potion's item popup");
                Play.Tap("BtnShopBuy/Button");
                Play.Until(() => null != field.BuyItemInfo && null != field.BuyItemInfo.Control, "the buy dialog");
                Play.Tap("Btn_Buy");
                // The wait needs both conditions: the money has dropped to 950 and the buy dialog
                // has closed.
                Play.Until(() => 950 == Logic.Static.Entity.User.Bag.Money && null == field.BuyItemInfo, "the red potion bought");
                Assert.True(Play.ServerSaid("Hero1 bought 23300 x1 for 50, money 950"));
                // The bag's SortTree is keyed by the item flyweight that SearchIndex(23300) finds,
                // and one buy gives a stack of 1.
                var redPotionItem = Logic.Static.Entity.User.Bag.SortTree[Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(23300)];
                Assert.Equal(1, redPotionItem.StackCount);

                var elixir = rows[2].Item as NGameObject.NControl.NTransactionSet.NItemShop.Item;
                // Closing the potion's popup first matters: otherwise the popup check below would
                // already pass on the old popup.
                NGameProcess.NField.NFunction.NItemPopup.ItemPopup.CloseAll();
                TapRow(elixir);
                Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control, "the elixir's item popup");
                Play.Tap("BtnShopBuy/Button");
                // The message is read from the first MsgItem under the system message control.
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "Not enough money.", "the not enough money message");
                Assert.Null(field.BuyItemInfo);
                Assert.Equal(950, Logic.Static.Entity.User.Bag.Money);
            }
            finally
            {
                Play.Stop();
            }
        }

        /// <summary>
        /// Taps the row's select button, then waits with Play.Wait(2) so the tap can take effect.
        /// </summary>
        private static void TapRow(NGameObject.NControl.NTransactionSet.NItemShop.Item row)
        {
            Input.Tap(row.Btn_Select.gameObject);
            Play.Wait(2);
        }
    }
}
