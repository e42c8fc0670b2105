/*
 * Routes every item-info request for pet equipment to the PetEquipInfo popup helpers, or to
 * EquipInfo for event count limits. Owned items are read at the level held in their flyweight's
 * PetEquip.StartLevel index. Shop and dummy previews are built from the flyweight alone through
 * ReadDummyInfo. Most display methods first build an ItemInfo and then hand it, with any price or
 * shop entry, to the matching Show call. Consumable queries return fixed placeholder values.
 */
using System;
using Swift.Infra.NFlyweight;
using static Logic.NFeature.NProperty.Auction;
using Logic.NTable.NFlyweight.NItem;
using Logic.NTable.NFlyweight.NStore;
using NGameObject.NControl;
using NGameObject.NObject.NField.NControl.NItemInfoPopup;
using NGameProcess.NField.NFunction.NUI.NItemInfoPopup;

namespace NGameProcess.NField.NFunction.NStrategy.NItem
{
    using Item = Logic.NTable.NFlyweight.NItem.Item;

    /// <summary>
    /// Implements both strategy interfaces with one set of members, so either interface reaches the
    /// same popup routing.
    /// </summary>
    class PetEquip : IStrategy, Swift.Infra.NFlyweight.IStrategy
    {
        /// <summary>
        /// Fixed name for this strategy; it does not depend on any item data.
        /// </summary>
        public string Type
        {
            get
            {
                return "PetEquip";
            }
        }

        /// <summary>
        /// Every pet equipment flyweight maps to the PetEquipSet popup layout, whatever its data.
        /// </summary>
        public ItemInfoPopup.PopupType GetPopupType(Item.BinaryFlyweight flyweight)
        {
            return ItemInfoPopup.PopupType.PetEquipSet;
        }

        /// <summary>
        /// Returns -1 and, below, an empty description for every flyweight, because no consumable
        /// data is read for pet equipment.
        /// </summary>
        public int GetConsumableRequiredLevel(Item.BinaryFlyweight flyweight)
        {
            return -1;
        }

        public string GetConsumableDescription(Item.BinaryFlyweight flyweight)
        {
            return string.Empty;
        }

        /// <summary>
        /// The required level comes from the item's PetEquip table entry, not from the consumable
        /// fields.
        /// </summary>
        public int GetRequiredLevel(Item.BinaryFlyweight flyweight)
        {
            return flyweight.PetEquip.Level;
        }

        public void ShowBagItemInfo(Logic.NFeature.Item logicItem)
        {
            // Shows the owned item at the level stored in its StartLevel index, with the final
            // flag set to true.
            PetEquipInfo.ShowInfo(logicItem.Base.Flyweight, logicItem.Base.Flyweight.PetEquip.StartLevel.Index.Value, true);
        }

        /// <summary>
        /// Left empty, so no popup opens for pet equipment from the suit view.
        /// </summary>
        public void ShowSuitItemInfo(Logic.NFeature.Item logicItem)
        {
        }

        public void ShowStorageItemInfo(Logic.NFeature.Item logicItem)
        {
            // Storage views read the item info at its StartLevel index first, and the storage
            // display then works only from that ItemInfo.
            ItemInfo itemInfo = PetEquipInfo.ReadInfo(
                logicItem.Base.Flyweight,
                logicItem.Base.Flyweight.PetEquip.StartLevel.Index.Value);

            PetEquipInfo.ShowStorageItemInfo(itemInfo);
        }

        public void ShowStorageBagItemInfo(Logic.NFeature.Item logicItem)
        {
            ItemInfo itemInfo = PetEquipInfo.ReadInfo(
                logicItem.Base.Flyweight,
                logicItem.Base.Flyweight.PetEquip.StartLevel.Index.Value);

            PetEquipInfo.ShowStorageBagItemInfo(itemInfo);
        }

        /// <summary>
        /// The upgradeLevel argument is not used; dummy previews always show level 1.
        /// </summary>
        public void ShowDummyItemInfo(Item.BinaryFlyweight flyweight, int upgradeLevel = 0)
        {
            PetEquipInfo.ShowInfo(flyweight, 1, true);
        }

        public void ShowDummyItemShopBuyItemInfo(Item.BinaryFlyweight flyweight, int price)
        {
            // Shop previews have no owned item, so the info is built from the flyweight alone and
            // the price is only passed on for display.
            ItemInfo itemInfo = PetEquipInfo.ReadDummyInfo(flyweight);
            PetEquipInfo.ShowItemShopBuyItemInfo(itemInfo, price);
        }

        public void ShowDummyItemShopSellItemInfo(Item.BinaryFlyweight flyweight, int price)
        {
            ItemInfo itemInfo = PetEquipInfo.ReadDummyInfo(flyweight);
            PetEquipInfo.ShowItemShopSellItemInfo(itemInfo, price);
        }

        public void ShowDummyGoldLeafShopBuyItemInfo(Item.BinaryFlyweight flyweight, int price)
        {
            ItemInfo itemInfo = PetEquipInfo.ReadDummyInfo(flyweight);
            PetEquipInfo.ShowGoldLeafShopBuyItemInfo(itemInfo, price);
        }

        /// <summary>
        /// The price is passed through as a long and is shown next to the info read at the item's
        /// StartLevel index.
        /// </summary>
        public void ShowAuctionBuyItemInfo(Logic.NFeature.Item logicItem, long price, AuctionItem auctionItem)
        {
            ItemInfo itemInfo = PetEquipInfo.ReadInfo(
                logicItem.Base.Flyweight,
                logicItem.Base.Flyweight.PetEquip.StartLevel.Index.Value);

            PetEquipInfo.ShowAuctionBuyItemInfo(itemInfo, price);
        }

        public void ShowAuctionSellItemInfo(Logic.NFeature.Item logicItem)
        {
            ItemInfo itemInfo = PetEquipInfo.ReadInfo(
                logicItem.Base.Flyweight,
                logicItem.Base.Flyweight.PetEquip.StartLevel.Index.Value);

            PetEquipInfo.ShowAuctionSellItemInfo(itemInfo);
        }

        /// <summary>
        /// Two overloads, one for a ShopList entry and one for a ProductList flyweight; both build
        /// the same dummy info and differ only in the shop data passed to the display.
        /// </summary>
        public void ShowDummyEventCoinShopBuyItemInfo(Item.BinaryFlyweight flyweight, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight)
        {
            ItemInfo itemInfo = PetEquipInfo.ReadDummyInfo(flyweight);
            PetEquipInfo.ShowEventCoinShopBuyItemInfo(itemInfo, shopItemFlyweight);
        }

        public void ShowDummyEventCoinShopBuyItemInfo(Item.BinaryFlyweight flyweight, ProductList.Flyweight productListFlyweight)
        {
            ItemInfo itemInfo = PetEquipInfo.ReadDummyInfo(flyweight);
            PetEquipInfo.ShowEventCoinShopBuyItemInfo(itemInfo, productListFlyweight);
        }

        public void ShowDummyEventCoinShopSellItemInfo(Item.BinaryFlyweight flyweight, int price)
        {
            ItemInfo itemInfo = PetEquipInfo.ReadDummyInfo(flyweight);
            PetEquipInfo.ShowEventCoinShopSellItemInfo(itemInfo, price);
        }

        /// <summary>
        /// Like the event coin overloads, these pass both a price and a shop entry to the Mureung
        /// shop display.
        /// </summary>
        public void ShowDummyMureungShopBuyItemInfo(Item.BinaryFlyweight flyweight, int price, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight)
        {
            ItemInfo itemInfo = PetEquipInfo.ReadDummyInfo(flyweight);
            PetEquipInfo.ShowDummyMureungShopBuyItemInfo(itemInfo, price, shopItemFlyweight);
        }

        public void ShowDummyMureungShopBuyItemInfo(Item.BinaryFlyweight flyweight, int price, ProductList.Flyweight productListFlyweight)
        {
            ItemInfo itemInfo = PetEquipInfo.ReadDummyInfo(flyweight);
            PetEquipInfo.ShowDummyMureungShopBuyItemInfo(itemInfo, price, productListFlyweight);
        }

        public void UpdateEventCountLimit(Item.BinaryFlyweight flyweight, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight)
        {
            // Count limits are refreshed through the general EquipInfo helper with level 0, not
            // through PetEquipInfo, and no popup is opened here.
            ItemInfo itemInfo = EquipInfo.ReadDummyInfo(flyweight, 0);
            EquipInfo.UpdateEventCoinShopCountLimit(itemInfo, shopItemFlyweight);
        }

        public void UpdateEventCountLimit(Item.BinaryFlyweight flyweight, ProductList.Flyweight productListFlyweight)
        {
            ItemInfo itemInfo = EquipInfo.ReadDummyInfo(flyweight, 0);
            EquipInfo.UpdateEventCoinShopCountLimit(itemInfo, productListFlyweight);
        }

        public void ShowMegaphoneItemInfo(Logic.NFeature.Item logicItem)
        {
            // Megaphone links show the same popup as the bag, at the item's StartLevel index.
            PetEquipInfo.ShowInfo(logicItem.Base.Flyweight, logicItem.Base.Flyweight.PetEquip.StartLevel.Index.Value, true);
        }

        public void ShowDummyGoldAppleItemInfo(Item.BinaryFlyweight flyweight, int upgradeLevel = 0)
        {
            // Same as ShowDummyItemInfo: the upgradeLevel argument is ignored and level 1 is
            // shown.
            PetEquipInfo.ShowInfo(flyweight, 1, true);
        }
    }
}
