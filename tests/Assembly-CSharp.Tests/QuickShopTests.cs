/*
 * Drives the quick shop through its interface in two tests. Each test hands its body to
 * Isolated.Run, and each body starts play, enters the field as Hero1 and calls Play.Stop in a
 * finally block. The money test checks the starting 1000, buys the first card for 200, and then
 * has the second card refused with a message. The gold apple piece test gives five pieces on the
 * console and buys the third card twice, so the second buy is refused. Count and Product are
 * read-only helpers that both bodies share, over the bag's sort tree and the store's product
 * catalog.
 */
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class QuickShopTests
    {
        // The main interface's quick shop opens the store on its product list (the ProductList rows
        // of the quick store's catalog); a product's item popup opens the buy dialog, whose buy takes
        // its price off the money and puts the stack into the bag; a product dearer than the money
        // left shows the game's message and opens no buy dialog.
        [Fact]
        public void TheQuickShopSellsProductsForMoneyAndRefusesTooDearOnes()
        {
            // The body is named with nameof, so renaming the method keeps this call pointing at
            // it.
            Isolated.Run(typeof(QuickShopTests), nameof(BuyInTheQuickShop));
        }

        private static void BuyInTheQuickShop()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                // The rest of the test rests on this start of 1000: 1000 - 200 leaves 800 after
                // the first buy, and the second card is expected to cost more than those 800.
                Assert.Equal(1000, Logic.Static.Entity.User.Bag.Money);

                Play.Tap("QuickShopMenu/Button");
                // The condition reads Store, then its Control, then the list count, so nothing is
                // read while null. An empty product list keeps the wait going, which the
                // ListItem[0] read below needs.
                Play.Until(() => null != field.Store && null != field.Store.Control && 0 < Product(field).ProductList.ListItem.Count, "the quick shop's products");
                Assert.Equal(NGameObject.NControl.Store.StoreType.ProductListStore, field.Store.StoreType);
                // The first row's cards are kept for both purchases. If the row is not a
                // ProductItem, the as cast gives null and the CardList read fails.
                var cards = (Product(field).ProductList.ListItem[0].Item as NGameObject.NControl.NStore.NCatalog.NProduct.ProductItem).CardList;
                Assert.Equal(200, cards[0].SellCost);

                // The card's info button is tapped through its GameObject directly, not by a path
                // name like the other taps.
                Input.Tap(cards[0].BtnInfo.gameObject);
                Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control, "the red potions' item popup");
                Play.Tap("BtnShopBuy/Button");
                Play.Until(() => null != field.BuyItemInfo && null != field.BuyItemInfo.Control, "the buy dialog");
                Play.Tap("Btn_Buy");
                // Both must hold, the money at 800 and the buy dialog released, so the checks
                // below run only after the dialog has closed.
                Play.Until(() => 800 == Logic.Static.Entity.User.Bag.Money && null == field.BuyItemInfo, "the red potions bought");
                Assert.True(Play.ServerSaid("Hero1 bought product 28700: 23300 x5 for 200, money 800"));
                // SortTree is indexed by the flyweight that SearchIndex returns for item 23300,
                // not by the raw index. The indexer expects the stack to exist after the buy.
                Assert.Equal(5, Logic.Static.Entity.User.Bag.SortTree[Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(23300)].StackCount);

                // Closing every item popup first means the next wait sees the blue potions' popup,
                // not the red potions' one still open.
                NGameProcess.NField.NFunction.NItemPopup.ItemPopup.CloseAll();
                Input.Tap(cards[1].BtnInfo.gameObject);
                Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control, "the blue potions' item popup");
                Play.Tap("BtnShopBuy/Button");
                // Only the first MsgItem under the system message control, in child order, is
                // compared with the message.
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "Not enough money.", "the not enough money message");
                // A null BuyItemInfo shows the refusal came before any buy dialog, and the money
                // stays at the 800 left from the first buy.
                Assert.Null(field.BuyItemInfo);
                Assert.Equal(800, Logic.Static.Entity.User.Bag.Money);
            }
            finally
            {
                Play.Stop();
            }
        }

        // A product of the quick shop paid with gold apple pieces (given on the developer console):
        // its buy takes the pieces off the bag and puts the product in; with fewer pieces than it
        // costs the server refuses the buy and the dialog closes, the pieces kept.
        [Fact]
        public void TheQuickShopSellsForGoldApplePiecesAndRefusesTooFew()
        {
            Isolated.Run(typeof(QuickShopTests), nameof(BuyForGoldApplePieces));
        }

        private static void BuyForGoldApplePieces()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                // The elixir costs 3 of these 5 pieces, so the first buy leaves 2 and the second
                // must be refused (2 < 3).
                Play.Command("Inventory Item 28700 5");
                Play.Until(() => 5 == Count(28700), "the pieces given");
                Play.CloseOldOption();

                Play.Tap("QuickShopMenu/Button");
                Play.Until(() => null != field.Store && null != field.Store.Control && 0 < Product(field).ProductList.ListItem.Count, "the quick shop's products");
                // The elixir is the third card of the first product row, and the same card object
                // is tapped in both passes.
                var elixir = (Product(field).ProductList.ListItem[0].Item as NGameObject.NControl.NStore.NCatalog.NProduct.ProductItem).CardList[2];
                // Both passes run the same taps. Because the second buy is refused, the wait in
                // the loop checks only that the dialog closed, not any change in the bag.
                for (int buy = 0; buy < 2; buy++)
                {
                    Input.Tap(elixir.BtnInfo.gameObject);
                    Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control, "the elixir's item popup");
                    Play.Tap("BtnShopBuy/Button");
                    Play.Until(() => null != field.BuyItemInfo && null != field.BuyItemInfo.Control, "the buy dialog");
                    Play.Tap("Btn_Buy");
                    Play.Until(() => null == field.BuyItemInfo, "the buy answered");
                    // Closing the popups at the end of each pass lets the next pass's popup wait
                    // see a fresh popup.
                    NGameProcess.NField.NFunction.NItemPopup.ItemPopup.CloseAll();
                }
                Assert.True(Play.ServerSaid("Hero1 bought product 28702: 23302 x1 for 3 of 28700, 2 left"));
                Assert.True(Play.ServerSaid("QA_ProductListItemBuy: refused, not enough of 28700 (2 < 3)"));
                // After both passes, 5 - 3 = 2 pieces are left through the refusal, and there is a
                // single elixir 23302 from the one accepted buy.
                Assert.Equal(2, Count(28700));
                Assert.Equal(1, Count(23302));
            }
            finally
            {
                Play.Stop();
            }
        }

        /// <summary>
        /// Returns the stack count for an item index, or 0 when the bag has no entry for it.
        /// TryGetValue lets an absent item count as zero, where the indexer used in the money test
        /// would throw.
        /// </summary>
        private static int Count(int itemIndex)
        {
            Logic.NFeature.NProperty.Bag.Sort sort;
            return Logic.Static.Entity.User.Bag.SortTree.TryGetValue(Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(itemIndex), out sort) ? sort.StackCount : 0;
        }

        private static NGameObject.NControl.NStore.NCatalog.Product Product(NGameObject.NObject.Field field)
        {
            // Gives null when the catalog of type Product is not a Product. Callers read its
            // ProductList only after checking that Store and Control are set.
            return field.Store.Control.Catalog.GetCatalog(NGameObject.NControl.NStore.Catalog.CatalogType.Product) as NGameObject.NControl.NStore.NCatalog.Product;
        }
    }
}
