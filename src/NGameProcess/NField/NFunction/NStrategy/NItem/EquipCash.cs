/*
 * Builds item-info popups for cash equipment from the item tables and the player's equipped suit.
 * Most display methods read an ItemInfo and pass it to the matching EquipInfo show call. Owned
 * items are read with EquipInfo.ReadInfo and their Equip.Count; table-only items are read with
 * EquipInfo.ReadDummyInfo and an upgrade level. The bag, megaphone and several shop-buy views also
 * search Logic.Static.Entity.User.Property.Suit.SlotTree for an equipped item with the same part
 * code, treating LongCoat and Clothes as one slot. When one is found, they show a comparison
 * popup. The bag and megaphone views also switch the open suit window to the tab that holds that
 * part and set its FocusSuitItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NGameProcess;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NFunction.NUI.NItemInfoPopup;
using NGameObject;
using NGameObject.NControl;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;
using NGameObject.NObject.NField.NControl.NItemInfoPopup;
using Logic.NTable.NFlyweight.NItem;
using Logic.NFeature;
using UnityEngine;
using Swift.Infra.NFlyweight;
using Control = NGameObject.NControl.NTransactionSet;

namespace NGameProcess.NField.NFunction.NStrategy.NItem
{
    /// <summary>
    /// Has no fields. Every method reads shared state through the global Field object and the logic
    /// entity statics, so the result depends only on the arguments and the current game state.
    /// </summary>
    class EquipCash : IStrategy
    {
        public string Type
        {
            // A fixed string key for this strategy.
            get { return "EquipCash"; }
        }
        /// <summary>
        /// Ignores the flyweight and always returns CashEquipSet, whatever the item.
        /// </summary>
        public NGameObject.NControl.ItemInfoPopup.PopupType GetPopupType(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight)
        {
            return NGameObject.NControl.ItemInfoPopup.PopupType.CashEquipSet;
        }

        /// <summary>
        /// Returns the constant -1 without reading the flyweight, so every item handled here gives
        /// the same value.
        /// </summary>
        public int GetConsumableRequiredLevel(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight)
        {
            return -1;
        }

        /// <summary>
        /// Like the consumable level above, this is a constant: always an empty string.
        /// </summary>
        public String GetConsumableDescription(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight)
        {
            return String.Empty;
        }

        /// <summary>
        /// The required level is the equip table's Level for this flyweight, not the consumable
        /// value above.
        /// </summary>
        public int GetRequiredLevel(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight)
        {
            return flyweight.Equip.Level;
        }

        /// <summary>
        /// Takes the owned item's part code and runs one of two paths. With no suit window it shows
        /// a plain bag popup. With a suit window it may switch tabs, then looks for an equipped
        /// item in the same part to compare against.
        /// </summary>
        public void ShowBagItemInfo(Logic.NFeature.Item logicItem)
        {
            Field fieldObject = global::NGameObject.NObject.Static.Instance.Field;

            // This part code drives both the suit slot lookup and the match against equipped
            // items, so both steps rely on the flyweight having Equip.Parts.
            string key = logicItem.Base.Flyweight.Equip.Parts.Code.Value;
            NGameObject.NObject.NField.NControl.Suit suit = global::NGameObject.NObject.Static.Instance.Field.Suit;
            // A null Suit means the suit window is not present. The popup is then shown without a
            // comparison, and FocusSuitItem is left as it was.
            if (suit == null)
            {
                NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info = EquipInfo.ReadInfo(logicItem, logicItem.Equip.Count);
                EquipInfo.ShowBagItemInfo(info);
            }
            else
            {
                // The slot's ParentGroup says which suit tab holds this part. That decides whether
                // the Equip tab or the Cash tab is brought forward below.
                Control.SuitSlot slot = suit.Control.suit.GetEquipGroupSlot(key);
                if (slot.ParentGroup == Control.SuitSlot.EParentGroup.Equip)
                {
                    // The switch only happens when the target group is hidden, so a tab that is
                    // already showing is not reset. The tab code string and Tab.Change are set
                    // together so the stored selection and the visible tab agree. After this block
                    // only EquipGroup and InfoObject are active among the toggled objects.
                    if (suit.Control.suit.EquipGroup.activeSelf == false)
                    {
                        fieldObject.Suit.SelectedSuitTabCode = Control.Suit.ETab.Equip.ToString();
                        fieldObject.Suit.Control.suit.Tab.Change((int)Control.Suit.ETab.Equip);
                        fieldObject.Suit.Control.suit.PetGroup.gameObject.SetActive(false);
                        fieldObject.Suit.Control.suit.CashEquipGroup.SetActive(false);
                        fieldObject.Suit.Control.suit.EquipGroup.SetActive(true);
                        fieldObject.Suit.Control.suit.InfoObject.SetActive(true);
                        fieldObject.Suit.Control.suit.JewelGroup.gameObject.SetActive(false);
                    }
                }
                else if (slot.ParentGroup == Control.SuitSlot.EParentGroup.CashEquip)
                {
                    if (suit.Control.suit.CashEquipGroup.activeSelf == false)
                    {
                        fieldObject.Suit.SelectedSuitTabCode = Control.Suit.ETab.Cash.ToString();
                        fieldObject.Suit.Control.suit.Tab.Change((int)Control.Suit.ETab.Cash);
                        fieldObject.Suit.Control.suit.PetGroup.gameObject.SetActive(false);
                        fieldObject.Suit.Control.suit.CashEquipGroup.SetActive(true);
                        fieldObject.Suit.Control.suit.EquipGroup.SetActive(false);
                        fieldObject.Suit.Control.suit.InfoObject.SetActive(true);
                        fieldObject.Suit.Control.suit.JewelGroup.gameObject.SetActive(false);
                    }
                }

                // Stays null when no equipped item shares the part, which picks the plain popup
                // further down.
                Logic.NFeature.Item suitItem = null;
                // The first slot that matches in SlotTree's enumeration order wins, because each
                // branch breaks out of the loop.
                foreach (KeyValuePair<ulong, Logic.NFeature.NProperty.Suit.Slot> slotElement in Logic.Static.Entity.User.Property.Suit.SlotTree)
                {
                    Logic.NFeature.Item logicSuitItem = slotElement.Value.Item;
                    Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = logicSuitItem.Base.Flyweight;
                    Logic.NTable.NFlyweight.NItem.Parts.Flyweight partsFlyweight = itemFlyweight.Equip.Parts;
                    String partsCode = partsFlyweight.Code.Value;
                    // Exact part-code match. For example, a bag "Shoes" item is compared with
                    // whatever equipped item has part code "Shoes".
                    if (key.Equals(partsCode))
                    {
                        suitItem = logicSuitItem;
                        // Marks the matched slot in the suit window, so the equipped item being
                        // compared against is the focused one.
                        fieldObject.Suit.FocusSuitItem = slotElement.Value;
                        break;
                    }
                    else if ("LongCoat" == key && "Clothes" == partsCode)
                    {
                        suitItem = logicSuitItem;
                        fieldObject.Suit.FocusSuitItem = slotElement.Value;
                        break;
                    }
                    else if ("Clothes" == key && "LongCoat" == partsCode)
                    {
                        suitItem = logicSuitItem;
                        fieldObject.Suit.FocusSuitItem = slotElement.Value;
                        break;
                    }
                }

                // The bag item is read with its own Equip.Count. Whether it is shown alone or next
                // to the equipped item depends only on whether the search found a match.
                NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info = EquipInfo.ReadInfo(logicItem, logicItem.Equip.Count);
                if (suitItem == null)
                {
                    EquipInfo.ShowBagItemInfo(info);
                }
                else
                {
                    // The equipped item is read the same way as the bag item, so both sides of the
                    // comparison are built by one reader.
                    NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo suitInfo = EquipInfo.ReadInfo(suitItem, suitItem.Equip.Count);
                    EquipInfo.ShowBagItemComparedInfo(info, suitInfo);
                }
            }
        }

        /// <summary>
        /// Shows the equipped item alone. There is no search or comparison, because the item is
        /// itself the equipped one.
        /// </summary>
        public void ShowSuitItemInfo(Logic.NFeature.Item logicItem)
        {
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info = EquipInfo.ReadInfo(logicItem, logicItem.Equip.Count);
            EquipInfo.ShowSuitItemInfo(info);
        }

        /// <summary>
        /// Storage view: reads the owned item and forwards it with no comparison.
        /// </summary>
        public void ShowStorageItemInfo(Logic.NFeature.Item logicItem)
        {
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info = EquipInfo.ReadInfo(logicItem, logicItem.Equip.Count);
            EquipInfo.ShowStorageItemInfo(info);
        }
        /// <summary>
        /// Same as the storage view, but through the storage-bag popup.
        /// </summary>
        public void ShowStorageBagItemInfo(Logic.NFeature.Item logicItem)
        {
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info = EquipInfo.ReadInfo(logicItem, logicItem.Equip.Count);
            EquipInfo.ShowStorageBagItemInfo(info);
        }
        /// <summary>
        /// Sell listing: a plain popup built from the owned item.
        /// </summary>
        public void ShowAuctionSellItemInfo(Logic.NFeature.Item logicItem)
        {
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info = EquipInfo.ReadInfo(logicItem, logicItem.Equip.Count);
            EquipInfo.ShowAuctionSellItemInfo(info);
        }
        /// <summary>
        /// Only the price is passed on to the popup with the item info. The auctionItem argument
        /// does not reach EquipInfo here.
        /// </summary>
        public void ShowAuctionBuyItemInfo(Logic.NFeature.Item logicItem, long price, Logic.NFeature.NProperty.Auction.AuctionItem auctionItem)
        {
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info = EquipInfo.ReadInfo(logicItem, logicItem.Equip.Count);
            EquipInfo.ShowAuctionBuyItemInfo(info, price);
        }
        /// <summary>
        /// Builds info from the table entry alone. The same upgradeLevel (0 by default) is passed
        /// to both the reader and the popup so they agree.
        /// </summary>
        public void ShowDummyItemInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, int upgradeLevel = 0)
        {
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info = EquipInfo.ReadDummyInfo(flyweight, upgradeLevel);
            EquipInfo.ShowDummyItemInfo(info, upgradeLevel);
        }
        /// <summary>
        /// Item-shop purchase preview. It uses the same equipped-item search as the bag view but
        /// never changes suit tabs or FocusSuitItem, so it works whether or not the suit window is
        /// open.
        /// </summary>
        public void ShowDummyItemShopBuyItemInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, int price)
        {
            Field fieldObject = global::NGameObject.NObject.Static.Instance.Field;

            string key = flyweight.Equip.Parts.Code.Value;

            Logic.NFeature.Item suitItem = null;
            foreach (KeyValuePair<ulong, Logic.NFeature.NProperty.Suit.Slot> slotElement in Logic.Static.Entity.User.Property.Suit.SlotTree)
            {
                Logic.NFeature.Item logicSuitItem = slotElement.Value.Item;
                Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = logicSuitItem.Base.Flyweight;
                Logic.NTable.NFlyweight.NItem.Parts.Flyweight partsFlyweight = itemFlyweight.Equip.Parts;
                String partsCode = partsFlyweight.Code.Value;
                // First match wins. LongCoat and Clothes count as the same part, as in the bag
                // view.
                if (key.Equals(partsCode))
                {
                    suitItem = logicSuitItem;
                    break;
                }
                else if ("LongCoat" == key && "Clothes" == partsCode)
                {
                    suitItem = logicSuitItem;
                    break;
                }
                else if ("Clothes" == key && "LongCoat" == partsCode)
                {
                    suitItem = logicSuitItem;
                    break;
                }
            }

            // The shop item is read at upgrade level 0. Only the equipped item, if there is one,
            // carries its real state into the comparison.
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info = EquipInfo.ReadDummyInfo(flyweight, 0);
            if (suitItem == null)
            {
                // The no-comparison overload, used when nothing is equipped in that part.
                EquipInfo.ShowItemShopBuyItemInfo(info, price);
            }
            else
            {
                NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo suitInfo = EquipInfo.ReadInfo(suitItem, suitItem.Equip.Count);
                EquipInfo.ShowItemShopBuyItemInfo(info, suitInfo, price);
            }
        }
        /// <summary>
        /// Selling to the shop shows the table item at level 0 with the price. No equipped-item
        /// comparison is made.
        /// </summary>
        public void ShowDummyItemShopSellItemInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, int price)
        {
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info = EquipInfo.ReadDummyInfo(flyweight, 0);
            EquipInfo.ShowItemShopSellItemInfo(info, price);
        }
        /// <summary>
        /// Gold-leaf shop purchase. The search and the choice between plain and compared popups are
        /// the same as the item-shop version, with price forwarded.
        /// </summary>
        public void ShowDummyGoldLeafShopBuyItemInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, int price)
        {
            Field fieldObject = global::NGameObject.NObject.Static.Instance.Field;

            string key = flyweight.Equip.Parts.Code.Value;

            Logic.NFeature.Item suitItem = null;
            foreach (KeyValuePair<ulong, Logic.NFeature.NProperty.Suit.Slot> slotElement in Logic.Static.Entity.User.Property.Suit.SlotTree)
            {
                Logic.NFeature.Item logicSuitItem = slotElement.Value.Item;
                Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = logicSuitItem.Base.Flyweight;
                Logic.NTable.NFlyweight.NItem.Parts.Flyweight partsFlyweight = itemFlyweight.Equip.Parts;
                String partsCode = partsFlyweight.Code.Value;
                // Exact or LongCoat/Clothes match. The loop stops at the first hit.
                if (key.Equals(partsCode))
                {
                    suitItem = logicSuitItem;
                    break;
                }
                else if ("LongCoat" == key && "Clothes" == partsCode)
                {
                    suitItem = logicSuitItem;
                    break;
                }
                else if ("Clothes" == key && "LongCoat" == partsCode)
                {
                    suitItem = logicSuitItem;
                    break;
                }
            }

            // Read at upgrade level 0, like the other dummy shop views.
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info = EquipInfo.ReadDummyInfo(flyweight, 0);
            if (suitItem == null)
            {
                EquipInfo.ShowGoldLeafShopBuyItemInfo(info, price);
            }
            else
            {
                NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo suitInfo = EquipInfo.ReadInfo(suitItem, suitItem.Equip.Count);
                EquipInfo.ShowGoldLeafShopBuyItemInfo(info, suitInfo, price);
            }
        }
        /// <summary>
        /// Event-coin purchase from a shop-list entry. The overload below does the same for a store
        /// product-list entry. Both hand the shop flyweight to the popup instead of a price.
        /// </summary>
        public void ShowDummyEventCoinShopBuyItemInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight)
        {
            Field fieldObject = global::NGameObject.NObject.Static.Instance.Field;

            string key = flyweight.Equip.Parts.Code.Value;

            Logic.NFeature.Item suitItem = null;
            foreach (KeyValuePair<ulong, Logic.NFeature.NProperty.Suit.Slot> slotElement in Logic.Static.Entity.User.Property.Suit.SlotTree)
            {
                Logic.NFeature.Item logicSuitItem = slotElement.Value.Item;
                Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = logicSuitItem.Base.Flyweight;
                Logic.NTable.NFlyweight.NItem.Parts.Flyweight partsFlyweight = itemFlyweight.Equip.Parts;
                String partsCode = partsFlyweight.Code.Value;
                // The same first-match rule as the other searches, LongCoat/Clothes pairing
                // included.
                if (key.Equals(partsCode))
                {
                    suitItem = logicSuitItem;
                    break;
                }
                else if ("LongCoat" == key && "Clothes" == partsCode)
                {
                    suitItem = logicSuitItem;
                    break;
                }
                else if ("Clothes" == key && "LongCoat" == partsCode)
                {
                    suitItem = logicSuitItem;
                    break;
                }
            }

            // Item info at level 0. The shop entry is passed on unchanged to either popup
            // overload.
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info = EquipInfo.ReadDummyInfo(flyweight, 0);
            if (suitItem == null)
            {
                EquipInfo.ShowEventCoinItemShopBuyItemInfo(info, shopItemFlyweight);
            }
            else
            {
                NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo suitInfo = EquipInfo.ReadInfo(suitItem, suitItem.Equip.Count);
                EquipInfo.ShowEventCoinItemShopBuyItemInfo(info, suitInfo, shopItemFlyweight);
            }
        }
        /// <summary>
        /// Product-list variant of the method above. Only the type of the third argument passed to
        /// the popup differs.
        /// </summary>
        public void ShowDummyEventCoinShopBuyItemInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, Logic.NTable.NFlyweight.NStore.ProductList.Flyweight productListFlyweight)
        {
            Field fieldObject = global::NGameObject.NObject.Static.Instance.Field;

            string key = flyweight.Equip.Parts.Code.Value;

            Logic.NFeature.Item suitItem = null;
            foreach (KeyValuePair<ulong, Logic.NFeature.NProperty.Suit.Slot> slotElement in Logic.Static.Entity.User.Property.Suit.SlotTree)
            {
                Logic.NFeature.Item logicSuitItem = slotElement.Value.Item;
                Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = logicSuitItem.Base.Flyweight;
                Logic.NTable.NFlyweight.NItem.Parts.Flyweight partsFlyweight = itemFlyweight.Equip.Parts;
                String partsCode = partsFlyweight.Code.Value;
                // Exact or LongCoat/Clothes match, first hit wins.
                if (key.Equals(partsCode))
                {
                    suitItem = logicSuitItem;
                    break;
                }
                else if ("LongCoat" == key && "Clothes" == partsCode)
                {
                    suitItem = logicSuitItem;
                    break;
                }
                else if ("Clothes" == key && "LongCoat" == partsCode)
                {
                    suitItem = logicSuitItem;
                    break;
                }
            }

            // Level 0 dummy info. The product-list flyweight goes to whichever overload is chosen.
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info = EquipInfo.ReadDummyInfo(flyweight, 0);
            if (suitItem == null)
            {
                EquipInfo.ShowEventCoinItemShopBuyItemInfo(info, productListFlyweight);
            }
            else
            {
                NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo suitInfo = EquipInfo.ReadInfo(suitItem, suitItem.Equip.Count);
                EquipInfo.ShowEventCoinItemShopBuyItemInfo(info, suitInfo, productListFlyweight);
            }
        }
        /// <summary>
        /// Event-coin sell view: a level 0 table item and price, with no comparison.
        /// </summary>
        public void ShowDummyEventCoinShopSellItemInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, int price)
        {
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info = EquipInfo.ReadDummyInfo(flyweight, 0);
            EquipInfo.ShowEventCoinShopSellItemInfo(info, price);
        }
        /// <summary>
        /// Mureung shop purchase from a shop-list entry. It carries both a price and the shop
        /// flyweight, and compares against an equipped item in the same part when one exists.
        /// </summary>
        public void ShowDummyMureungShopBuyItemInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, int price, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight)
        {
            Field fieldObject = global::NGameObject.NObject.Static.Instance.Field;

            string key = flyweight.Equip.Parts.Code.Value;

            Logic.NFeature.Item suitItem = null;
            foreach (KeyValuePair<ulong, Logic.NFeature.NProperty.Suit.Slot> slotElement in Logic.Static.Entity.User.Property.Suit.SlotTree)
            {
                Logic.NFeature.Item logicSuitItem = slotElement.Value.Item;
                Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = logicSuitItem.Base.Flyweight;
                Logic.NTable.NFlyweight.NItem.Parts.Flyweight partsFlyweight = itemFlyweight.Equip.Parts;
                String partsCode = partsFlyweight.Code.Value;
                // The same matching rule as every other search here. The break keeps the first
                // match.
                if (key.Equals(partsCode))
                {
                    suitItem = logicSuitItem;
                    break;
                }
                else if ("LongCoat" == key && "Clothes" == partsCode)
                {
                    suitItem = logicSuitItem;
                    break;
                }
                else if ("Clothes" == key && "LongCoat" == partsCode)
                {
                    suitItem = logicSuitItem;
                    break;
                }
            }

            // Level 0 info. The price and shop flyweight are forwarded in the same order to both
            // overloads.
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info = EquipInfo.ReadDummyInfo(flyweight, 0);
            if (suitItem == null)
            {
                EquipInfo.ShowMureungShopBuyItemInfo(info, price, shopItemFlyweight);
            }
            else
            {
                NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo suitInfo = EquipInfo.ReadInfo(suitItem, suitItem.Equip.Count);
                EquipInfo.ShowMureungShopBuyItemInfo(info, suitInfo, price, shopItemFlyweight);
            }
        }
        /// <summary>
        /// Product-list form of the Mureung purchase view, otherwise the same as the overload
        /// above.
        /// </summary>
        public void ShowDummyMureungShopBuyItemInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, int price, Logic.NTable.NFlyweight.NStore.ProductList.Flyweight productListFlyweight)
        {
            Field fieldObject = global::NGameObject.NObject.Static.Instance.Field;

            string key = flyweight.Equip.Parts.Code.Value;

            Logic.NFeature.Item suitItem = null;
            foreach (KeyValuePair<ulong, Logic.NFeature.NProperty.Suit.Slot> slotElement in Logic.Static.Entity.User.Property.Suit.SlotTree)
            {
                Logic.NFeature.Item logicSuitItem = slotElement.Value.Item;
                Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = logicSuitItem.Base.Flyweight;
                Logic.NTable.NFlyweight.NItem.Parts.Flyweight partsFlyweight = itemFlyweight.Equip.Parts;
                String partsCode = partsFlyweight.Code.Value;
                // Exact or LongCoat/Clothes match, stopping at the first.
                if (key.Equals(partsCode))
                {
                    suitItem = logicSuitItem;
                    break;
                }
                else if ("LongCoat" == key && "Clothes" == partsCode)
                {
                    suitItem = logicSuitItem;
                    break;
                }
                else if ("Clothes" == key && "LongCoat" == partsCode)
                {
                    suitItem = logicSuitItem;
                    break;
                }
            }

            // Level 0 info, with price and product list forwarded to the plain or compared popup.
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info = EquipInfo.ReadDummyInfo(flyweight, 0);
            if (suitItem == null)
            {
                EquipInfo.ShowMureungShopBuyItemInfo(info, price, productListFlyweight);
            }
            else
            {
                NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo suitInfo = EquipInfo.ReadInfo(suitItem, suitItem.Equip.Count);
                EquipInfo.ShowMureungShopBuyItemInfo(info, suitInfo, price, productListFlyweight);
            }
        }

        /// <summary>
        /// Rebuilds the level 0 item info and lets EquipInfo refresh the event-coin count limit for
        /// a shop-list entry. No popup is chosen here.
        /// </summary>
        public void UpdateEventCountLimit(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight)
        {
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info = EquipInfo.ReadDummyInfo(flyweight, 0);
            EquipInfo.UpdateEventCoinShopCountLimit(info, shopItemFlyweight);
        }

        /// <summary>
        /// Product-list form of the count-limit refresh. It rebuilds the same level 0 info.
        /// </summary>
        public void UpdateEventCountLimit(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, Logic.NTable.NFlyweight.NStore.ProductList.Flyweight productListFlyweight)
        {
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info = EquipInfo.ReadDummyInfo(flyweight, 0);
            EquipInfo.UpdateEventCoinShopCountLimit(info, productListFlyweight);
        }

        /// <summary>
        /// Goes through the same steps as ShowBagItemInfo: a tab switch, an equipped-item search
        /// that sets FocusSuitItem, then a plain or compared bag popup. Any change to one of the
        /// two methods may need the same change in the other.
        /// </summary>
        public void ShowMegaphoneItemInfo(Logic.NFeature.Item logicItem)
        {
            Field fieldObject = global::NGameObject.NObject.Static.Instance.Field;

            string key = logicItem.Base.Flyweight.Equip.Parts.Code.Value;
            NGameObject.NObject.NField.NControl.Suit suit = global::NGameObject.NObject.Static.Instance.Field.Suit;
            // Without a suit window, the item is shown alone through the bag popup.
            if (suit == null)
            {
                NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info = EquipInfo.ReadInfo(logicItem, logicItem.Equip.Count);
                EquipInfo.ShowBagItemInfo(info);
            }
            else
            {
                // ParentGroup picks the Equip or Cash tab, as in the bag view.
                Control.SuitSlot slot = suit.Control.suit.GetEquipGroupSlot(key);
                if (slot.ParentGroup == Control.SuitSlot.EParentGroup.Equip)
                {
                    // The tab is switched only when its group is hidden, leaving EquipGroup and
                    // InfoObject active.
                    if (suit.Control.suit.EquipGroup.activeSelf == false)
                    {
                        fieldObject.Suit.SelectedSuitTabCode = Control.Suit.ETab.Equip.ToString();
                        fieldObject.Suit.Control.suit.Tab.Change((int)Control.Suit.ETab.Equip);
                        fieldObject.Suit.Control.suit.PetGroup.gameObject.SetActive(false);
                        fieldObject.Suit.Control.suit.CashEquipGroup.SetActive(false);
                        fieldObject.Suit.Control.suit.EquipGroup.SetActive(true);
                        fieldObject.Suit.Control.suit.InfoObject.SetActive(true);
                        fieldObject.Suit.Control.suit.JewelGroup.gameObject.SetActive(false);
                    }
                }
                else if (slot.ParentGroup == Control.SuitSlot.EParentGroup.CashEquip)
                {
                    // Cash-tab counterpart, leaving CashEquipGroup and InfoObject active.
                    if (suit.Control.suit.CashEquipGroup.activeSelf == false)
                    {
                        fieldObject.Suit.SelectedSuitTabCode = Control.Suit.ETab.Cash.ToString();
                        fieldObject.Suit.Control.suit.Tab.Change((int)Control.Suit.ETab.Cash);
                        fieldObject.Suit.Control.suit.PetGroup.gameObject.SetActive(false);
                        fieldObject.Suit.Control.suit.CashEquipGroup.SetActive(true);
                        fieldObject.Suit.Control.suit.EquipGroup.SetActive(false);
                        fieldObject.Suit.Control.suit.InfoObject.SetActive(true);
                        fieldObject.Suit.Control.suit.JewelGroup.gameObject.SetActive(false);
                    }
                }

                Logic.NFeature.Item suitItem = null;
                foreach (KeyValuePair<ulong, Logic.NFeature.NProperty.Suit.Slot> slotElement in Logic.Static.Entity.User.Property.Suit.SlotTree)
                {
                    Logic.NFeature.Item logicSuitItem = slotElement.Value.Item;
                    Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = logicSuitItem.Base.Flyweight;
                    Logic.NTable.NFlyweight.NItem.Parts.Flyweight partsFlyweight = itemFlyweight.Equip.Parts;
                    String partsCode = partsFlyweight.Code.Value;
                    // Exact or LongCoat/Clothes match. The matched slot becomes FocusSuitItem and
                    // the loop ends.
                    if (key.Equals(partsCode))
                    {
                        suitItem = logicSuitItem;
                        fieldObject.Suit.FocusSuitItem = slotElement.Value;
                        break;
                    }
                    else if ("LongCoat" == key && "Clothes" == partsCode)
                    {
                        suitItem = logicSuitItem;
                        fieldObject.Suit.FocusSuitItem = slotElement.Value;
                        break;
                    }
                    else if ("Clothes" == key && "LongCoat" == partsCode)
                    {
                        suitItem = logicSuitItem;
                        fieldObject.Suit.FocusSuitItem = slotElement.Value;
                        break;
                    }
                }

                // Read with Equip.Count. Whether a comparison is shown depends on the search
                // result.
                NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info = EquipInfo.ReadInfo(logicItem, logicItem.Equip.Count);
                if (suitItem == null)
                {
                    EquipInfo.ShowBagItemInfo(info);
                }
                else
                {
                    NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo suitInfo = EquipInfo.ReadInfo(suitItem, suitItem.Equip.Count);
                    EquipInfo.ShowBagItemComparedInfo(info, suitInfo);
                }
            }
        }

        /// <summary>
        /// Gold-apple view of a table item. The upgradeLevel (default 0) is passed to both the
        /// reader and the popup, with no equipped-item comparison.
        /// </summary>
        public void ShowDummyGoldAppleItemInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, int upgradeLevel = 0)
        {
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo info = EquipInfo.ReadDummyInfo(flyweight, upgradeLevel);
            EquipInfo.ShowDummyGoldAppleItemInfo(info, upgradeLevel);
        }
    }
}
