/*
 * Item strategy contract for item info popups. From an item BinaryFlyweight it resolves the
 * PopupType, the consumable required level and description, and the general required level. It
 * then offers one Show method per context: owned Logic items from bag, suit, storage, storage bag,
 * auction sell or buy and megaphone, and dummy views built only from a flyweight plus a price or
 * shop data.
 */
using Logic.NFeature;
using static Logic.NFeature.NProperty.Auction;
using BinaryFlyweight = Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;
using static NGameObject.NControl.ItemInfoPopup;
using Swift.Infra.NFlyweight;

namespace NGameProcess.NField.NFunction.NStrategy.NItem
{
    internal interface IStrategy : Swift.Infra.NFlyweight.IStrategy
    {
        PopupType GetPopupType(BinaryFlyweight flyweight);

        int GetConsumableRequiredLevel(BinaryFlyweight flyweight);

        string GetConsumableDescription(BinaryFlyweight flyweight);

        int GetRequiredLevel(BinaryFlyweight flyweight);

        void ShowBagItemInfo(Logic.NFeature.Item logicItem);

        void ShowSuitItemInfo(Logic.NFeature.Item logicItem);

        void ShowStorageItemInfo(Logic.NFeature.Item logicItem);

        void ShowStorageBagItemInfo(Logic.NFeature.Item logicItem);

        void ShowAuctionSellItemInfo(Logic.NFeature.Item logicItem);

        /// <summary>
        /// auctionItem defaults to null, so a caller can show the buy popup with only the item and
        /// its price.
        /// </summary>
        void ShowAuctionBuyItemInfo(Logic.NFeature.Item logicItem, long price, AuctionItem auctionItem = null);

        /// <summary>
        /// upgradeLevel defaults to 0 when omitted; ShowDummyGoldAppleItemInfo has the same
        /// default.
        /// </summary>
        void ShowDummyItemInfo(BinaryFlyweight flyweight, int upgradeLevel = 0);

        void ShowDummyItemShopBuyItemInfo(BinaryFlyweight flyweight, int price);

        void ShowDummyItemShopSellItemInfo(BinaryFlyweight flyweight, int price);

        void ShowDummyGoldLeafShopBuyItemInfo(BinaryFlyweight flyweight, int price);

        /// <summary>
        /// Overloaded on the source of price data: a shop-list item flyweight or a store
        /// product-list flyweight. The Mureung buy and UpdateEventCountLimit pairs split the same
        /// way.
        /// </summary>
        void ShowDummyEventCoinShopBuyItemInfo(BinaryFlyweight flyweight, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight);
        
        void ShowDummyEventCoinShopBuyItemInfo(BinaryFlyweight flyweight, Logic.NTable.NFlyweight.NStore.ProductList.Flyweight productListFlyweight);

        void ShowDummyEventCoinShopSellItemInfo(BinaryFlyweight flyweight, int price);

        void ShowDummyMureungShopBuyItemInfo(BinaryFlyweight flyweight, int pricem, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight);
        
        void ShowDummyMureungShopBuyItemInfo(BinaryFlyweight flyweight, int price, Logic.NTable.NFlyweight.NStore.ProductList.Flyweight productListFlyweight);

        void UpdateEventCountLimit(BinaryFlyweight flyweight, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight);
        
        void UpdateEventCountLimit(BinaryFlyweight flyweight, Logic.NTable.NFlyweight.NStore.ProductList.Flyweight productListFlyweight);

        void ShowMegaphoneItemInfo(Logic.NFeature.Item logicItem);

        void ShowDummyGoldAppleItemInfo(BinaryFlyweight flyweight, int upgradeLevel = 0);
    }
}
