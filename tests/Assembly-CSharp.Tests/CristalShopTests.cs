/*
 * Tests buying goods with cristals in the store through the field's own UI. The test enters the
 * field, opens the store and waits for the product catalog to be filled from the server. Buy takes
 * one card through its item popup, the select-buy popup, the confirm and the success popup. Count
 * reads the bag's stack of an item by its index. Each buy is checked against the account's
 * cristals and the server's log lines, and Play.Stop in the finally block ends play even when an
 * assert fails.
 */
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class CristalShopTests
    {
        // The main interface's shop opens the store on its cristal catalog with the server's goods;
        // a good bought with the account's cristals reaches the bag and takes its price off them,
        // a second one too; a good dearer than the cristals left opens the not-enough popup and
        // sends no buy.
        [Fact]
        public void TheCristalShopSellsForCristalsAndRefusesTooDearGoods()
        {
            Isolated.Run(typeof(CristalShopTests), nameof(BuyInTheCristalShop));
        }

        private static void BuyInTheCristalShop()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Assert.Equal(300, Logic.Static.Entity.Account.Cash);

                Play.Tap("ShopMenu/Button");
                // The goods come from the server, so this waits until the store, its control and
                // at least one product row all exist.
                Play.Until(() => null != field.Store && null != field.Store.Control && 0 < Product().ProductList.ListItem.Count, "the store's cristal goods");
                // The cards of the first row are the ones checked below by position: card 0 costs
                // 30 and card 2 costs 500.
                var cards = (Product().ProductList.ListItem[0].Item as NGameObject.NControl.NStore.NCatalog.NProduct.ProductItem).CardList;
                Assert.Equal("Red Potion", cards[0].TextItemName.Label.text);
                Assert.Equal(30, cards[0].SellCost);
                Assert.Equal(500, cards[2].SellCost);
                // Loading the cache once the server's goods are held keeps them and their groups.
                Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Load();
                Assert.NotEmpty(Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.GroupTree);

                Buy(cards[0], field);
                // The account starts with 300 cristals and the first card costs 30, so 270 are
                // left.
                Play.Until(() => 270 == Logic.Static.Entity.Account.Cash, "the red potions bought");
                Assert.True(Play.ServerSaid("Hero1 bought 23110 x10 for 30 cristals, cristals 270"));
                // Ten potions were already in the bag and the server reports ten more bought, so
                // the stack is 20.
                Assert.Equal(10 + 10, Count(23110));
                Buy(cards[1], field);
                // The second card costs 40, so 270 becomes 230.
                Play.Until(() => 230 == Logic.Static.Entity.Account.Cash, "the blue potions bought");
                Assert.True(Play.ServerSaid("for 40 cristals, cristals 230"));

                Input.Tap(cards[2].BtnInfo.gameObject);
                Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control, "the elixir's item popup");
                Play.Tap("BtnShopBuy/Button");
                Play.Tap("store(Clone)/PopupItemSelectBuy/BtnBuy");
                // The third card costs 500, more than the 230 left, so the not-enough panel shows
                // instead of the buy panel.
                Assert.True(field.Store.Control.PopupItemSelectBuy.PopupCrystalNotEnough.gameObject.activeSelf);
                Assert.False(field.Store.Control.PopupItemSelectBuy.PopupItemBuy.gameObject.activeSelf);
                Play.Wait(30);
                // Only the two earlier buys reached the server.
                Assert.Equal(2, Play.ServerLines.FindAll(line => line.Contains("QA_CrystalItemBuy")).Count);
                Assert.Equal(230, Logic.Static.Entity.Account.Cash);
            }
            finally
            {
                Play.Stop();
            }
        }

        private static NGameObject.NControl.NStore.NCatalog.Product Product()
        {
            return NGameObject.NObject.Static.Instance.Field.Store.Control.Catalog.GetCatalog(NGameObject.NControl.NStore.Catalog.CatalogType.Product) as NGameObject.NControl.NStore.NCatalog.Product;
        }

        /// <summary>
        /// Needs the store to be open. Buy waits for the success popup before tapping its confirm,
        /// because that button exists only once the popup is shown.
        /// </summary>
        private static void Buy(NGameObject.NControl.NStore.NCatalog.NProduct.Card card, NGameObject.NObject.Field field)
        {
            Input.Tap(card.BtnInfo.gameObject);
            Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control, "the good's item popup");
            Play.Tap("BtnShopBuy/Button");
            Play.Tap("store(Clone)/PopupItemSelectBuy/BtnBuy");
            Play.Tap("store(Clone)/PopupItemSelectBuy/PopupItemBuy/BtnConfirm");
            Play.Until(() => field.Store.Control.PopupItemSelectBuy.PopupItemBuySuccess.gameObject.activeSelf, "the success popup");
            Play.Tap("store(Clone)/PopupItemSelectBuy/PopupItemBuySuccess/BtnConfirm");
        }

        private static int Count(ushort index)
        {
            // SortTree is keyed by the item table entry that SearchIndex finds for the item's
            // index.
            var sort = Logic.Static.Entity.User.Bag.SortTree[Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(index)];
            return sort.StackCount;
        }
    }
}
