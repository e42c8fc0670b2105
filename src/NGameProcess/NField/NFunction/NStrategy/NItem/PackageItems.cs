/*
 * Supplies the item behaviour for package items. It reports the PackageItemsSet popup type and
 * fixed level values, and reads its description from the language table. All of its display and
 * count-limit methods have empty bodies.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NItem
{
    using Logic.NTable.NFlyweight.NItem;
    using static Logic.NFeature.NProperty.Auction;
    using NGameObject.NControl;

    class PackageItems : IStrategy, Swift.Infra.NFlyweight.IStrategy
    {
        public PackageItems() { }

        public string Type { get { return "PackageItems"; } }

        public ItemInfoPopup.PopupType GetPopupType(Item.BinaryFlyweight flyweight) { return ItemInfoPopup.PopupType.PackageItemsSet; }

        /// <summary>
        /// Returns -1 for the consumable required level, while GetRequiredLevel returns 1; both are
        /// constants, whatever flyweight is passed.
        /// </summary>
        public int GetConsumableRequiredLevel(Item.BinaryFlyweight flyweight) { return -1; }

        /// <summary>
        /// Resolves the text through the client-side item row linked by flyweight.pair. That row's
        /// Description field is a language code, and the Msg of the matching language row is
        /// returned.
        /// </summary>
        public string GetConsumableDescription(Item.BinaryFlyweight flyweight)
        {
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight binaryFlyweight = flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight common = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(binaryFlyweight.Description);
            
            // Starts as an empty string, so an unknown description code yields an empty string
            // rather than null.
            string msg = string.Empty;
            if (common != null) { msg = common.Msg.Value; }

            return msg;
        }

        public int GetRequiredLevel(Item.BinaryFlyweight flyweight) { return 1; }

        /// <summary>
        /// Each Show and Update method from here down has an empty body. Calling any of them for a
        /// package item, whether from the bag, suit, storage, auction or a shop view, changes
        /// nothing.
        /// </summary>
        public void ShowBagItemInfo(Logic.NFeature.Item logicItem) { }

        public void ShowSuitItemInfo(Logic.NFeature.Item logicItem) { }
        public void ShowStorageItemInfo(Logic.NFeature.Item logicItem) { }
        public void ShowStorageBagItemInfo(Logic.NFeature.Item logicItem) { }
        public void ShowAuctionSellItemInfo(Logic.NFeature.Item logicItem) { }
        public void ShowAuctionBuyItemInfo(Logic.NFeature.Item logicItem, long price, AuctionItem auctionItem) { }
        public void ShowDummyItemInfo(Item.BinaryFlyweight flyweight, int upgradeLevel = 0) { }
        public void ShowDummyItemShopBuyItemInfo(Item.BinaryFlyweight flyweight, int price) { }
        public void ShowDummyItemShopSellItemInfo(Item.BinaryFlyweight flyweight, int price) { }
        public void ShowDummyGoldLeafShopBuyItemInfo(Item.BinaryFlyweight flyweight, int price) { }
        public void ShowDummyEventCoinShopBuyItemInfo(Item.BinaryFlyweight flyweight, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight) { }
        public void ShowDummyEventCoinShopBuyItemInfo(Item.BinaryFlyweight flyweight, Logic.NTable.NFlyweight.NStore.ProductList.Flyweight productListFlyweight) { }
        public void ShowDummyEventCoinShopSellItemInfo(Item.BinaryFlyweight flyweight, int price) { }
        public void ShowDummyMureungShopBuyItemInfo(Item.BinaryFlyweight flyweight, int price, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight) { }
        public void ShowDummyMureungShopBuyItemInfo(Item.BinaryFlyweight flyweight, int price, Logic.NTable.NFlyweight.NStore.ProductList.Flyweight productListFlyweight) { }
        public void UpdateEventCountLimit(Item.BinaryFlyweight flyweight, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight) { }
        public void UpdateEventCountLimit(Item.BinaryFlyweight flyweight, Logic.NTable.NFlyweight.NStore.ProductList.Flyweight productListFlyweight) { }
        public void ShowMegaphoneItemInfo(Logic.NFeature.Item logicItem) { }
        public void ShowDummyGoldAppleItemInfo(Item.BinaryFlyweight flyweight, int upgradeLevel = 0) { }
    }
}
