/*
 * Supplies the equipment-specific behaviour for item-info popups. Each method builds an ItemInfo
 * with EquipInfo.ReadInfo for an owned item, or EquipInfo.ReadDummyInfo for an item known only by
 * its flyweight, and passes it to the matching EquipInfo show or update call. The bag view and
 * several shop-buy views first search the user's suit slot tree for an equipped item in the same
 * part, treating LongCoat and Clothes as one slot. If one is found, they show a side-by-side
 * comparison instead of a single popup. Only the bag view also changes shared suit UI state: the
 * selected tab, group visibility and FocusSuitItem.
 */
using Swift.Infra.NFlyweight;

using NGameObject;
using NGameObject.NControl;
using NGameObject.NControl.NTransactionSet;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl.NItemInfoPopup;

using NGameProcess.NField.NFunction.NUI.NItemInfoPopup;

using System.Collections.Generic;

using L = Logic.Static;
using LItem = Logic.NFeature.Item;
using LSProperty = Logic.NFeature.NProperty.Suit;
using LAProperty = Logic.NFeature.NProperty.Auction;

using LItemFlyweight = Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;
using LPartsFlyweight = Logic.NTable.NFlyweight.NItem.Parts.Flyweight;
using LEShopList = Logic.NTable.NFlyweight.NShop.ShopList;
using LEStore = Logic.NTable.NFlyweight.NStore;

namespace NGameProcess.NField.NFunction.NStrategy.NItem
{
    /// <summary>
    /// Has no fields, so every call depends only on its arguments, the global field object and the
    /// user's suit property at the moment of the call.
    /// </summary>
    internal class Equip : IStrategy, Swift.Infra.NFlyweight.IStrategy
    {
        public Equip() : base()
        {
        }

        /// <summary>
        /// Fixed identifier for this strategy; the same string is returned on every call.
        /// </summary>
        public string Type { get { return "Equip"; } }

        /// <summary>
        /// The flyweight is ignored: every equipment item opens the EquipSet popup.
        /// </summary>
        public ItemInfoPopup.PopupType GetPopupType(LItemFlyweight flyweight)
        {
            return ItemInfoPopup.PopupType.EquipSet;
        }

        /// <summary>
        /// The flyweight is ignored and -1 is returned for every equipment item.
        /// </summary>
        public int GetConsumableRequiredLevel(LItemFlyweight flyweight)
        {
            return -1;
        }

        /// <summary>
        /// The flyweight is ignored and an empty string is returned for every equipment item.
        /// </summary>
        public string GetConsumableDescription(LItemFlyweight flyweight)
        {
            return string.Empty;
        }

        /// <summary>
        /// Unlike the consumable queries, this reads the flyweight's Equip section, so that section
        /// must be present or the call fails.
        /// </summary>
        public int GetRequiredLevel(LItemFlyweight flyweight)
        {
            return flyweight.Equip.Level;
        }

        /// <summary>
        /// Shows a bag item's info. When the suit window exists, it may first bring the item's
        /// equipment tab into view, then compares the item with whatever is equipped in the same
        /// part.
        /// </summary>
        public void ShowBagItemInfo(LItem logicItem)
        {
            // Captured once. The null check below re-reads the same Static.Instance.Field path, so
            // both refer to the same Suit.
            Field field = global::NGameObject.NObject.Static.Instance.Field;

            // Part code of the inspected item. It drives both the tab choice and the search for an
            // equipped counterpart.
            var itemFlyweightPartsCode = logicItem.Base.Flyweight.Equip.Parts.Code.Value;

            var suit = global::NGameObject.NObject.Static.Instance.Field.Suit;
            // With no suit window, there is no tab switching, no FocusSuitItem update and no
            // comparison. A single popup is shown even if something is equipped in that part.
            if(null == suit)
            {
                ItemInfo info = EquipInfo.ReadInfo(logicItem, logicItem.Equip.Count);
                EquipInfo.ShowBagItemInfo(info);
                return;
            }

            // The slot's parent group decides which equipment tab must be visible. The tab is
            // switched only when that group is hidden, so a tab the player already has open is
            // never reset. Groups other than Equip and CashEquip leave the tabs as they are.
            var equippedSuit = suit.Control.suit.GetEquipGroupSlot(itemFlyweightPartsCode);
            if(SuitSlot.EParentGroup.Equip == equippedSuit.ParentGroup)
            {
                if(! suit.Control.suit.EquipGroup.activeSelf)
                {
                    // The selected tab is stored as the enum's name string, while Tab.Change takes
                    // its integer value. Both are set so the stored code and the visible tab refer
                    // to the same ETab.
                    field.Suit.SelectedSuitTabCode = NGameObject.NControl.NTransactionSet.Suit.ETab.Equip.ToString();
                    field.Suit.Control.suit.Tab.Change((int)NGameObject.NControl.NTransactionSet.Suit.ETab.Equip);

                    // Visibility is set explicitly for every group. The pet and jewel groups are
                    // hidden, only EquipGroup of the two equipment groups is left active, and the
                    // info panel is shown.
                    field.Suit.Control.suit.PetGroup.gameObject.SetActive(false);
                    field.Suit.Control.suit.CashEquipGroup.SetActive(false);
                    field.Suit.Control.suit.EquipGroup.SetActive(true);
                    field.Suit.Control.suit.InfoObject.SetActive(true);
                    field.Suit.Control.suit.JewelGroup.gameObject.SetActive(false);
                }
            }
            else if(SuitSlot.EParentGroup.CashEquip == equippedSuit.ParentGroup)
            {
                // Mirror of the Equip branch: CashEquipGroup becomes the single active equipment
                // group and the tab code becomes Cash.
                if(! suit.Control.suit.CashEquipGroup.activeSelf)
                {
                    field.Suit.SelectedSuitTabCode = NGameObject.NControl.NTransactionSet.Suit.ETab.Cash.ToString();
                    field.Suit.Control.suit.Tab.Change((int)NGameObject.NControl.NTransactionSet.Suit.ETab.Cash);

                    field.Suit.Control.suit.PetGroup.gameObject.SetActive(false);
                    field.Suit.Control.suit.CashEquipGroup.SetActive(true);
                    field.Suit.Control.suit.EquipGroup.SetActive(false);
                    field.Suit.Control.suit.InfoObject.SetActive(true);
                    field.Suit.Control.suit.JewelGroup.gameObject.SetActive(false);
                }
            }

            // Remains null when no equipped slot shares the inspected part. The method then falls
            // back to a single popup.
            LItem suitItem = null;
            // Walks the equipped slots in the dictionary's enumeration order and stops at the
            // first match. Each slot's item and its Equip.Parts must be present, or the loop fails
            // on that slot.
            foreach(KeyValuePair<ulong, LSProperty.Slot> item in L.Entity.User.Property.Suit.SlotTree)
            {
                var currItem = item.Value.Item;
                var flyweight = currItem.Base.Flyweight;
                var flyweightParts = flyweight.Equip.Parts;
                var partsCode = flyweightParts.Code.Value;

                // Same part code, for example a Ring compared against an equipped Ring.
                if(itemFlyweightPartsCode.Equals(partsCode))
                {
                    suitItem = currItem;

                    // FocusSuitItem changes only when a match is found. If nothing matches, the
                    // previous focus is left untouched.
                    field.Suit.FocusSuitItem = item.Value;
                    break;
                }
                else if("LongCoat" == itemFlyweightPartsCode && "Clothes" == partsCode)
                {
                    suitItem = currItem;

                    field.Suit.FocusSuitItem = item.Value;
                    break;
                }
                else if("Clothes" == itemFlyweightPartsCode && "LongCoat" == partsCode)
                {
                    suitItem = currItem;

                    field.Suit.FocusSuitItem = item.Value;
                    break;
                }
            }

            // Read before the null check because both the single and the comparison path need it.
            ItemInfo info1 = EquipInfo.ReadInfo(logicItem, logicItem.Equip.Count);
            if(null == suitItem)
            {
                EquipInfo.ShowBagItemInfo(info1);
                return;
            }

            ItemInfo info2 = EquipInfo.ReadInfo(suitItem, suitItem.Equip.Count);
            // Argument order matters: the bag item comes first and the equipped item second.
            EquipInfo.ShowBagItemComparedInfo(info1, info2);
        }

        /// <summary>
        /// An item already in the suit is shown alone, with no comparison search.
        /// </summary>
        public void ShowSuitItemInfo(LItem logicItem)
        {
            ItemInfo info = EquipInfo.ReadInfo(logicItem, logicItem.Equip.Count);
            EquipInfo.ShowSuitItemInfo(info);
        }

        /// <summary>
        /// Storage items are shown alone, with no comparison against equipped items.
        /// </summary>
        public void ShowStorageItemInfo(LItem logicItem)
        {
            ItemInfo info = EquipInfo.ReadInfo(logicItem, logicItem.Equip.Count);
            EquipInfo.ShowStorageItemInfo(info);
        }

        /// <summary>
        /// Same single-popup pattern, routed to the storage-bag variant of the popup.
        /// </summary>
        public void ShowStorageBagItemInfo(LItem logicItem)
        {
            ItemInfo info = EquipInfo.ReadInfo(logicItem, logicItem.Equip.Count);
            EquipInfo.ShowStorageBagItemInfo(info);
        }

        /// <summary>
        /// Items being put up for auction are shown without comparison.
        /// </summary>
        public void ShowAuctionSellItemInfo(LItem logicItem)
        {
            ItemInfo info = EquipInfo.ReadInfo(logicItem, logicItem.Equip.Count);
            EquipInfo.ShowAuctionSellItemInfo(info);
        }

        /// <summary>
        /// The buy view receives the listed price together with the item's info.
        /// </summary>
        public void ShowAuctionBuyItemInfo(LItem logicItem, long price, LAProperty.AuctionItem auctionItem)
        {
            ItemInfo info = EquipInfo.ReadInfo(logicItem, logicItem.Equip.Count);
            EquipInfo.ShowAuctionBuyItemInfo(info, price);
        }

        /// <summary>
        /// upgradeLevel, default 0, is passed to both the read and the show call, so the popup
        /// reflects the requested upgrade rather than a real item's state.
        /// </summary>
        public void ShowDummyItemInfo(LItemFlyweight flyweight, int upgradeLevel = 0)
        {
            ItemInfo info = EquipInfo.ReadDummyInfo(flyweight, upgradeLevel);
            EquipInfo.ShowDummyItemInfo(info, upgradeLevel);
        }

        /// <summary>
        /// Same part search and LongCoat/Clothes rule as the bag view, but it never touches the
        /// suit UI or FocusSuitItem. It compares a shop item against the equipped one.
        /// </summary>
        public void ShowDummyItemShopBuyItemInfo(LItemFlyweight flyweight, int price)
        {
            Field field = global::NGameObject.NObject.Static.Instance.Field;

            var itemFlyweightPartsCode = flyweight.Equip.Parts.Code.Value;

            LItem logicItem = null;
            foreach(KeyValuePair<ulong, LSProperty.Slot> item in L.Entity.User.Property.Suit.SlotTree)
            {
                var currItem = item.Value.Item;
                var flyweightCurr = currItem.Base.Flyweight;
                var flyweightPartsCurr = flyweightCurr.Equip.Parts;
                var partsCode = flyweightPartsCurr.Code.Value;

                if(itemFlyweightPartsCode.Equals(partsCode))
                {
                    logicItem = currItem;
                    break;
                }
                else if("LongCoat" == itemFlyweightPartsCode && "Clothes" == partsCode)
                {
                    logicItem = currItem;
                    break;
                }
                else if("Clothes" == itemFlyweightPartsCode && "LongCoat" == partsCode)
                {
                    logicItem = currItem;
                    break;
                }
            }

            // The shop item is read from its flyweight alone, without an upgrade level argument.
            ItemInfo info1 = EquipInfo.ReadDummyInfo(flyweight);
            if(null == logicItem)
            {
                EquipInfo.ShowItemShopBuyItemInfo(info1, price);
                return;
            }

            ItemInfo info2 = EquipInfo.ReadInfo(logicItem, logicItem.Equip.Count);
            // The comparison overload takes both infos plus the price. The single overload above
            // takes just one info and the price.
            EquipInfo.ShowItemShopBuyItemInfo(info1, info2, price);
        }

        /// <summary>
        /// Sell views never compare against equipped items.
        /// </summary>
        public void ShowDummyItemShopSellItemInfo(LItemFlyweight flyweight, int price)
        {
            ItemInfo info = EquipInfo.ReadDummyInfo(flyweight);
            EquipInfo.ShowItemShopSellItemInfo(info, price);
        }

        /// <summary>
        /// Same compare-with-equipped flow as the item shop, routed to the GoldLeaf shop popup with
        /// a price.
        /// </summary>
        public void ShowDummyGoldLeafShopBuyItemInfo(LItemFlyweight flyweight, int price)
        {
            Field field = global::NGameObject.NObject.Static.Instance.Field;

            var itemFlyweightPartsCode = flyweight.Equip.Parts.Code.Value;

            LItem logicItem = null;
            foreach(KeyValuePair<ulong, LSProperty.Slot> item in L.Entity.User.Property.Suit.SlotTree)
            {
                var currItem = item.Value.Item;
                var flyweightCurr = currItem.Base.Flyweight;
                var flyweightPartsCurr = flyweightCurr.Equip.Parts;
                var partsCode = flyweightPartsCurr.Code.Value;

                if(itemFlyweightPartsCode.Equals(partsCode))
                {
                    logicItem = currItem;
                    break;
                }
                else if("LongCoat" == itemFlyweightPartsCode && "Clothes" == partsCode)
                {
                    logicItem = currItem;
                    break;
                }
                else if("Clothes" == itemFlyweightPartsCode && "LongCoat" == partsCode)
                {
                    logicItem = currItem;
                    break;
                }
            }

            // The dummy info is read after the search; either way it is the first info passed to
            // the show call.
            ItemInfo info1 = EquipInfo.ReadDummyInfo(flyweight);
            if(null == logicItem)
            {
                EquipInfo.ShowGoldLeafShopBuyItemInfo(info1, price);
                return;
            }

            ItemInfo info2 = EquipInfo.ReadInfo(logicItem, logicItem.Equip.Count);
            EquipInfo.ShowGoldLeafShopBuyItemInfo(info1, info2, price);
        }

        /// <summary>
        /// Event coin shop variant keyed by a shop list entry. The entry, not a price, is handed
        /// through to the popup.
        /// </summary>
        public void ShowDummyEventCoinShopBuyItemInfo(LItemFlyweight flyweight, LEShopList.Flyweight.Item shopItemFlyweight)
        {
            Field field = global::NGameObject.NObject.Static.Instance.Field;

            var itemFlyweightPartsCode = flyweight.Equip.Parts.Code.Value;

            LItem logicItem = null;
            foreach(KeyValuePair<ulong, LSProperty.Slot> item in L.Entity.User.Property.Suit.SlotTree)
            {
                var currItem = item.Value.Item;
                var flyweightCurr = currItem.Base.Flyweight;
                var flyweightPartsCurr = flyweightCurr.Equip.Parts;
                var partsCode = flyweightPartsCurr.Code.Value;

                if(itemFlyweightPartsCode.Equals(partsCode))
                {
                    logicItem = currItem;
                    break;
                }
                else if("LongCoat" == itemFlyweightPartsCode && "Clothes" == partsCode)
                {
                    logicItem = currItem;
                    break;
                }
                else if("Clothes" == itemFlyweightPartsCode && "LongCoat" == partsCode)
                {
                    logicItem = currItem;
                    break;
                }
            }

            // As in the other buy views, a missing equipped counterpart selects the overload
            // without a second info.
            ItemInfo info1 = EquipInfo.ReadDummyInfo(flyweight);
            if(null == logicItem)
            {
                EquipInfo.ShowEventCoinItemShopBuyItemInfo(info1, shopItemFlyweight);
                return;
            }

            ItemInfo info2 = EquipInfo.ReadInfo(logicItem, logicItem.Equip.Count);
            EquipInfo.ShowEventCoinItemShopBuyItemInfo(info1, info2, shopItemFlyweight);
        }

        /// <summary>
        /// Overload for event coin products described by a store product list instead of a shop
        /// list entry. The search and comparison are identical.
        /// </summary>
        public void ShowDummyEventCoinShopBuyItemInfo(LItemFlyweight flyweight, LEStore.ProductList.Flyweight productListFlyweight)
        {
            Field field = global::NGameObject.NObject.Static.Instance.Field;

            var itemFlyweightPartsCode = flyweight.Equip.Parts.Code.Value;

            LItem logicItem = null;
            foreach(KeyValuePair<ulong, LSProperty.Slot> item in L.Entity.User.Property.Suit.SlotTree)
            {
                var currItem = item.Value.Item;
                var flyweightCurr = currItem.Base.Flyweight;
                var flyweightPartsCurr = flyweightCurr.Equip.Parts;
                var partsCode = flyweightPartsCurr.Code.Value;

                if(itemFlyweightPartsCode.Equals(partsCode))
                {
                    logicItem = currItem;
                    break;
                }
                else if("LongCoat" == itemFlyweightPartsCode && "Clothes" == partsCode)
                {
                    logicItem = currItem;
                    break;
                }
                else if("Clothes" == itemFlyweightPartsCode && "LongCoat" == partsCode)
                {
                    logicItem = currItem;
                    break;
                }
            }

            // The same product list flyweight is passed to both the single and the comparison show
            // call.
            ItemInfo info1 = EquipInfo.ReadDummyInfo(flyweight);
            if(null == logicItem)
            {
                EquipInfo.ShowEventCoinItemShopBuyItemInfo(info1, productListFlyweight);
                return;
            }

            ItemInfo info2 = EquipInfo.ReadInfo(logicItem, logicItem.Equip.Count);
            EquipInfo.ShowEventCoinItemShopBuyItemInfo(info1, info2, productListFlyweight);
        }

        /// <summary>
        /// Event coin sell view: single popup with price, no comparison.
        /// </summary>
        public void ShowDummyEventCoinShopSellItemInfo(LItemFlyweight flyweight, int price)
        {
            ItemInfo info = EquipInfo.ReadDummyInfo(flyweight);
            EquipInfo.ShowEventCoinShopSellItemInfo(info, price);
        }

        /// <summary>
        /// Mureung shop variant. Both the price and the shop list entry are passed through, and the
        /// equipped item is compared when one exists.
        /// </summary>
        public void ShowDummyMureungShopBuyItemInfo(LItemFlyweight flyweight, int price, LEShopList.Flyweight.Item shopItemFlyweight)
        {
            Field field = global::NGameObject.NObject.Static.Instance.Field;

            var itemFlyweightPartsCode = flyweight.Equip.Parts.Code.Value;

            LItem logicItem = null;
            foreach(KeyValuePair<ulong, LSProperty.Slot> item in L.Entity.User.Property.Suit.SlotTree)
            {
                var currItem = item.Value.Item;
                var flyweightCurr = currItem.Base.Flyweight;
                var flyweightPartsCurr = flyweightCurr.Equip.Parts;
                var partsCode = flyweightPartsCurr.Code.Value;

                if(itemFlyweightPartsCode.Equals(partsCode))
                {
                    logicItem = currItem;
                    break;
                }
                else if("LongCoat" == itemFlyweightPartsCode && "Clothes" == partsCode)
                {
                    logicItem = currItem;
                    break;
                }
                else if("Clothes" == itemFlyweightPartsCode && "LongCoat" == partsCode)
                {
                    logicItem = currItem;
                    break;
                }
            }

            // The comparison call adds the equipped item's info between the dummy info and the
            // price.
            ItemInfo info1 = EquipInfo.ReadDummyInfo(flyweight);
            if(null == logicItem)
            {
                EquipInfo.ShowMureungShopBuyItemInfo(info1, price, shopItemFlyweight);
                return;
            }

            ItemInfo info2 = EquipInfo.ReadInfo(logicItem, logicItem.Equip.Count);
            EquipInfo.ShowMureungShopBuyItemInfo(info1, info2, price, shopItemFlyweight);
        }

        /// <summary>
        /// Mureung shop overload for store product list entries. It otherwise matches the shop list
        /// version step for step.
        /// </summary>
        public void ShowDummyMureungShopBuyItemInfo(LItemFlyweight flyweight, int price, LEStore.ProductList.Flyweight productListFlyweight)
        {
            Field field = global::NGameObject.NObject.Static.Instance.Field;

            var itemFlyweightPartsCode = flyweight.Equip.Parts.Code.Value;

            LItem logicItem = null;
            foreach(KeyValuePair<ulong, LSProperty.Slot> item in L.Entity.User.Property.Suit.SlotTree)
            {
                var currItem = item.Value.Item;
                var flyweightCurr = currItem.Base.Flyweight;
                var flyweightPartsCurr = flyweightCurr.Equip.Parts;
                var partsCode = flyweightPartsCurr.Code.Value;

                if(itemFlyweightPartsCode.Equals(partsCode))
                {
                    logicItem = currItem;
                    break;
                }
                else if("LongCoat" == itemFlyweightPartsCode && "Clothes" == partsCode)
                {
                    logicItem = currItem;
                    break;
                }
                else if("Clothes" == itemFlyweightPartsCode && "LongCoat" == partsCode)
                {
                    logicItem = currItem;
                    break;
                }
            }

            // A null logicItem means no equipped item shares the part, including the
            // LongCoat/Clothes pairing.
            ItemInfo info1 = EquipInfo.ReadDummyInfo(flyweight);
            if(null == logicItem)
            {
                EquipInfo.ShowMureungShopBuyItemInfo(info1, price, productListFlyweight);
                return;
            }

            ItemInfo info2 = EquipInfo.ReadInfo(logicItem, logicItem.Equip.Count);
            EquipInfo.ShowMureungShopBuyItemInfo(info1, info2, price, productListFlyweight);
        }

        /// <summary>
        /// Refreshes only the event coin count limit for a shop list entry. It reads fresh dummy
        /// info on each call, since nothing is cached between calls.
        /// </summary>
        public void UpdateEventCountLimit(LItemFlyweight flyweight, LEShopList.Flyweight.Item shopItemFlyweight)
        {
            ItemInfo info1 = EquipInfo.ReadDummyInfo(flyweight);
            EquipInfo.UpdateEventCoinShopCountLimit(info1, shopItemFlyweight);
        }

        /// <summary>
        /// Same refresh for a store product list entry.
        /// </summary>
        public void UpdateEventCountLimit(LItemFlyweight flyweight, LEStore.ProductList.Flyweight productListFlyweight)
        {
            ItemInfo info1 = EquipInfo.ReadDummyInfo(flyweight);
            EquipInfo.UpdateEventCoinShopCountLimit(info1, productListFlyweight);
        }

        /// <summary>
        /// Megaphone view shows the owned item alone, with its current count.
        /// </summary>
        public void ShowMegaphoneItemInfo(LItem logicItem)
        {
            ItemInfo info = EquipInfo.ReadInfo(logicItem, logicItem.Equip.Count);
            EquipInfo.ShowMegaphoneItemInfo(info);
        }

        /// <summary>
        /// Uses the same read and show calls as ShowDummyItemInfo, so GoldApple items get the
        /// identical dummy popup with the given upgrade level.
        /// </summary>
        public void ShowDummyGoldAppleItemInfo(LItemFlyweight flyweight, int upgradeLevel = 0)
        {
            ItemInfo info = EquipInfo.ReadDummyInfo(flyweight, upgradeLevel);
            EquipInfo.ShowDummyItemInfo(info, upgradeLevel);
        }
    }
}
