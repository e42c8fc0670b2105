/*
 * Opens the item info popup for a store product, choosing the variant by how the product is paid
 * for. The product's BuyType value is read as a buy-type strategy, and its GetBuyType result picks
 * one of four ItemInfoPopup calls. Event coin and gold apple piece share one popup that gets no
 * cost. Mureung also gets the product flyweight, and gold leaf and every other type get the item
 * and the cost.
 */
namespace NGameProcess.NField.NFunction.NStore.NItemInfoPopup
{
    using BuyType = NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType.BuyType;
    using ItemInfoPopup = NGameProcess.NField.NFunction.NUI.ItemInfoPopup;

    /// <summary>
    /// The item info popup of a store product, drawn for the money the product is bought with.
    /// </summary>
    public static class Common
    {
        public static void OnStoreItemInfoPopupOpen(Logic.NTable.NFlyweight.NStore.ProductList.Flyweight productListFly, int cost)
        {
            var strategy = productListFly.BuyType.Value as NStrategy.NBuyType.IStrategy;
            // The popups are keyed by the item the product sells, not by the product row itself.
            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = productListFly.ItemCode;

            switch (strategy.GetBuyType())
            {
                case BuyType.EventCoin:
                case BuyType.Goldapple_Piece:
                    ItemInfoPopup.ShowDummyEventCoinItemShopBuyItemInfo(itemFlyweight, productListFly);
                    break;
                case BuyType.Mureung:
                    ItemInfoPopup.ShowDummyMureungShopBuyItemInfo(itemFlyweight, cost, productListFly);
                    break;
                case BuyType.GoldLeaf:
                    ItemInfoPopup.ShowDummyGoldLeafShopBuyItemInfo(itemFlyweight, cost);
                    break;
                default:
                    ItemInfoPopup.ShowDummyItemShopBuyItemInfo(itemFlyweight, cost);
                    break;
            }
        }
    }
}
