/*
 * Fills the shared item info popup for items that are not equipment. Each public entry point calls
 * Show with a place name. Show joins that place to Kind to get an ItemInfoPopup.EType, sets that
 * panel type, and writes the period, level or name fields. Views that carry a price or an event
 * limit then write it through Price or CountLimit. Subclasses supply only Type, Kind and an
 * optional Level, and Kind alone decides whether every write goes to EtcInfoPopup or
 * ConsumableInfoPopup. All methods reach the same popup through the field's ItemInfoPopup control,
 * so price and button writes come after Show for the same item.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NItem
{
    using System;
    using Logic.NTable.NFlyweight.NItem;
    using static Logic.NFeature.NProperty.Auction;
    using NGameObject.NControl;
    using ShopItem = Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item;
    using Product = Logic.NTable.NFlyweight.NStore.ProductList.Flyweight;
    using InfoCommon = NGameProcess.NField.NFunction.NUI.NItemInfoPopup.Common;

    /// <summary>
    /// Popup strategy shared by the items that are neither equipment nor pets. Consume items
    /// (potions) and use items share the consumable panel, the first with the quick slot button;
    /// etc items have their own panel. Every view sets the panel type of its kind and place, then
    /// writes the level, period and price of the place.
    /// </summary>
    abstract class Consumable : IStrategy, Swift.Infra.NFlyweight.IStrategy
    {
        /// <summary>
        /// Member names are the prefixes of the ItemInfoPopup.EType names that Show builds as text,
        /// so renaming one makes Enum.Parse fail at run time.
        /// </summary>
        protected enum EKind
        {
            ConsumeItem,
            UseItem,
            EtcItem,
        }

        public abstract string Type { get; }

        /// <summary>
        /// Decides both the panel type prefix and which of the two panels receives every write.
        /// </summary>
        protected abstract EKind Kind { get; }

        /// <summary>
        /// The level needed to use the item; 0 when the item has none.
        /// </summary>
        protected virtual int Level(Item.BinaryFlyweight flyweight) { return 0; }

        public ItemInfoPopup.PopupType GetPopupType(Item.BinaryFlyweight flyweight)
        {
            // Only EtcItem maps to the Etc popup; ConsumeItem and UseItem both map to Consumable.
            return EKind.EtcItem == Kind ? ItemInfoPopup.PopupType.Etc : ItemInfoPopup.PopupType.Consumable;
        }

        /// <summary>
        /// Both level getters return the same Level override, so they never disagree.
        /// </summary>
        public int GetConsumableRequiredLevel(Item.BinaryFlyweight flyweight) { return Level(flyweight); }

        public int GetRequiredLevel(Item.BinaryFlyweight flyweight) { return Level(flyweight); }

        /// <summary>
        /// The language text of the item's description, or an empty string when it has none.
        /// </summary>
        public string GetConsumableDescription(Item.BinaryFlyweight flyweight)
        {
            // flyweight.pair must be the client-side item flyweight; otherwise the as-cast yields
            // null and reading Description then fails.
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight binaryFlyweight = flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight common = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(binaryFlyweight.Description);
            // A missing language entry gives null here, and that becomes an empty string instead
            // of a thrown error.
            return (null == common) ? string.Empty : common.Msg.Value;
        }

        /// <summary>
        /// Bag and suit views pass no place, so the panel type is the bare kind name, such as
        /// UseItem.
        /// </summary>
        public void ShowBagItemInfo(Logic.NFeature.Item logicItem) { Show(logicItem.Base.Flyweight, logicItem, string.Empty); }
        public void ShowSuitItemInfo(Logic.NFeature.Item logicItem) { Show(logicItem.Base.Flyweight, logicItem, string.Empty); }
        /// <summary>
        /// With a place, the name is the kind followed by the place: an etc item in storage parses
        /// EtcItemStorage.
        /// </summary>
        public void ShowStorageItemInfo(Logic.NFeature.Item logicItem) { Show(logicItem.Base.Flyweight, logicItem, "Storage"); }
        public void ShowStorageBagItemInfo(Logic.NFeature.Item logicItem) { Show(logicItem.Base.Flyweight, logicItem, "StorageBag"); }
        public void ShowAuctionSellItemInfo(Logic.NFeature.Item logicItem) { Show(logicItem.Base.Flyweight, logicItem, "AuctionSell"); }

        public void ShowAuctionBuyItemInfo(Logic.NFeature.Item logicItem, long price, AuctionItem auctionItem = null)
        {
            // The price is written after Show so that it lands in the panel Show has just
            // selected.
            Show(logicItem.Base.Flyweight, logicItem, "AuctionBuy");
            Price(p => p.ConsumableInfoPopup.AuctionPrice, p => p.EtcInfoPopup.AuctionPrice, price);
        }

        /// <summary>
        /// Table-only views pass a null item, so Show leaves the period empty.
        /// </summary>
        public void ShowDummyItemInfo(Item.BinaryFlyweight flyweight, int upgradeLevel = 0) { Show(flyweight, null, string.Empty); }

        /// <summary>
        /// Item shop buy and sell both write the ItemShopPrice field; only the panel type differs.
        /// </summary>
        public void ShowDummyItemShopBuyItemInfo(Item.BinaryFlyweight flyweight, int price)
        {
            Show(flyweight, null, "ItemShopBuy");
            Price(p => p.ConsumableInfoPopup.ItemShopPrice, p => p.EtcInfoPopup.ItemShopPrice, price);
        }

        public void ShowDummyItemShopSellItemInfo(Item.BinaryFlyweight flyweight, int price)
        {
            Show(flyweight, null, "ItemShopSell");
            Price(p => p.ConsumableInfoPopup.ItemShopPrice, p => p.EtcInfoPopup.ItemShopPrice, price);
        }

        public void ShowDummyGoldLeafShopBuyItemInfo(Item.BinaryFlyweight flyweight, int price)
        {
            Show(flyweight, null, "GoldLeafShopBuy");
            Price(p => p.ConsumableInfoPopup.GoldLeafShopPrice, p => p.EtcInfoPopup.GoldLeafShopPrice, price);
        }

        /// <summary>
        /// Event coin views set the panel type only and write no price.
        /// </summary>
        public void ShowDummyEventCoinShopBuyItemInfo(Item.BinaryFlyweight flyweight, ShopItem shopItemFlyweight) { Show(flyweight, null, "EventCoinShopBuy"); }
        public void ShowDummyEventCoinShopBuyItemInfo(Item.BinaryFlyweight flyweight, Product productListFlyweight) { Show(flyweight, null, "EventCoinShopBuy"); }
        public void ShowDummyEventCoinShopSellItemInfo(Item.BinaryFlyweight flyweight, int price) { Show(flyweight, null, "EventCoinShopSell"); }

        /// <summary>
        /// Both Mureung overloads do the same work and write the price into MureungPrice.
        /// </summary>
        public void ShowDummyMureungShopBuyItemInfo(Item.BinaryFlyweight flyweight, int price, ShopItem shopItemFlyweight)
        {
            Show(flyweight, null, "MureungShopBuy");
            Price(p => p.ConsumableInfoPopup.MureungPrice, p => p.EtcInfoPopup.MureungPrice, price);
        }

        public void ShowDummyMureungShopBuyItemInfo(Item.BinaryFlyweight flyweight, int price, Product productListFlyweight)
        {
            Show(flyweight, null, "MureungShopBuy");
            Price(p => p.ConsumableInfoPopup.MureungPrice, p => p.EtcInfoPopup.MureungPrice, price);
        }

        public void UpdateEventCountLimit(Item.BinaryFlyweight flyweight, ShopItem shopItemFlyweight)
        {
            string remain, total;
            // SetEventCountLimit fills remain and total from the shop row; CountLimit then shows
            // the block only when remain is non-empty.
            InfoCommon.SetEventCountLimit(shopItemFlyweight, out remain, out total);
            CountLimit(remain, total);
        }

        public void UpdateEventCountLimit(Item.BinaryFlyweight flyweight, Product productListFlyweight)
        {
            string remain, total;
            InfoCommon.SetEventCountLimit(productListFlyweight, out remain, out total);
            CountLimit(remain, total);
        }

        /// <summary>
        /// The bag view with the megaphone's select and cancel buttons in place of the bag ones.
        /// </summary>
        public void ShowMegaphoneItemInfo(Logic.NFeature.Item logicItem)
        {
            // Show with no place first selects the ordinary bag panel, and the button changes
            // below then act on that panel.
            Show(logicItem.Base.Flyweight, logicItem, string.Empty);
            ItemInfoPopup popup = NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.Control;
            // On the etc panel only the megaphone buttons are turned on; the use and sell buttons
            // are hidden only on the consumable panel.
            if (EKind.EtcItem == Kind)
            {
                popup.EtcInfoPopup.MegaphoneItemSelectButton.gameObject.SetActive(true);
                popup.EtcInfoPopup.MegaphoneItemCancelButton.gameObject.SetActive(true);
                return;
            }
            popup.ConsumableInfoPopup.UseButton.gameObject.SetActive(false);
            popup.ConsumableInfoPopup.SellButton.gameObject.SetActive(false);
            popup.ConsumableInfoPopup.MegaphoneItemSelectButton.gameObject.SetActive(true);
            popup.ConsumableInfoPopup.MegaphoneItemCancelButton.gameObject.SetActive(true);
        }

        public void ShowDummyGoldAppleItemInfo(Item.BinaryFlyweight flyweight, int upgradeLevel = 0)
        {
            // This view uses a fixed panel type instead of a built name, but Kind still decides
            // which panel's fields get filled.
            Show(flyweight, null, ItemInfoPopup.EType.GoldAppleSpecialItem);
        }

        /// <summary>
        /// The panel type is the kind's name followed by the place, as ItemInfoPopup.EType names
        /// them: ConsumeItem, UseItemStorage, EtcItemAuctionBuy.
        /// </summary>
        void Show(Item.BinaryFlyweight flyweight, Logic.NFeature.Item logicItem, string place)
        {
            // Enum.Parse throws ArgumentException when the joined name is not an EType member, so
            // each kind needs a member for every place it is shown in; for example, a consume item
            // sold at the event coin shop needs ConsumeItemEventCoinShopSell.
            Show(flyweight, logicItem, (ItemInfoPopup.EType)Enum.Parse(typeof(ItemInfoPopup.EType), Kind.ToString() + place));
        }

        void Show(Item.BinaryFlyweight flyweight, Logic.NFeature.Item logicItem, ItemInfoPopup.EType type)
        {
            ItemInfoPopup popup = NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.Control;
            popup.SetType(type);

            // A table item shown without an owned one has no period of its own.
            string period = string.Empty;
            // When the item reports no expiry, the out value is thrown away so the period line
            // stays blank.
            if (null != logicItem && !InfoCommon.GetExpireRemainDesc(logicItem, out period))
            {
                period = string.Empty;
            }

            // The etc panel gets name, icon, description and period here, while the consumable
            // panel gets only level and period.
            if (EKind.EtcItem == Kind)
            {
                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight binaryFlyweight = flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                popup.EtcInfoPopup.ItemName.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(binaryFlyweight.Language));
                popup.EtcInfoPopup.ItemIcon.SetSpriteCustomSize(binaryFlyweight.IconName, 2);
                popup.EtcInfoPopup.ItemDescription.SetText(GetConsumableDescription(flyweight));
                popup.EtcInfoPopup.ExpireRemainTime.SetText(period);
                // Each call to Show pushes exactly one close button, the one for the panel it
                // filled, and returns before the consumable branch.
                NGameObject.NControl.StackBackButton.Push(popup.EtcInfoPopup.CloseButton);
                return;
            }

            // The same level text as the newer consumable popup; a level of 0 is not shown.
            int level = Level(flyweight);
            // The text is set even for 0 and then disabled: a UseItem with the default level
            // writes Lv.0 and hides it, while a skill potion of level 12 shows Lv.12.
            popup.ConsumableInfoPopup.RequiredLevel.SetText("사용가능레벨 : Lv." + level);
            if (0 >= level)
            {
                popup.ConsumableInfoPopup.RequiredLevel.Disable();
            }
            popup.ConsumableInfoPopup.ExpireRemainTime.SetText(period);
            NGameObject.NControl.StackBackButton.Push(popup.ConsumableInfoPopup.CloseButton);
        }

        /// <summary>
        /// Callers pass a selector for each panel, but only the one matching Kind is called, so the
        /// other panel's price field is never touched; int prices widen to long.
        /// </summary>
        void Price(Func<ItemInfoPopup, UIBase.NComponent.CUIText> consumable, Func<ItemInfoPopup, UIBase.NComponent.CUIText> etc, long price)
        {
            ItemInfoPopup popup = NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.Control;
            (EKind.EtcItem == Kind ? etc(popup) : consumable(popup)).SetText(price.ToString());
        }

        void CountLimit(string remain, string total)
        {
            ItemInfoPopup popup = NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.Control;
            // A null or empty remain means the row has no limit, and the block is hidden.
            bool limited = !string.IsNullOrEmpty(remain);
            if (EKind.EtcItem == Kind)
            {
                popup.EtcInfoPopup.EventCountLimit.SetActive(limited);
                popup.EtcInfoPopup.EventCountLimit_Remain.SetText(remain);
                popup.EtcInfoPopup.EventCountLimit_Total.SetText(total);
                return;
            }
            // The consumable panel shows remain and total in one text joined by a space, so remain
            // 3 and total 10 read as 3 10.
            popup.ConsumableInfoPopup.EventCountLimit.gameObject.SetActive(limited);
            popup.ConsumableInfoPopup.EventCountLimit.SetText(remain + " " + total);
        }
    }
}
