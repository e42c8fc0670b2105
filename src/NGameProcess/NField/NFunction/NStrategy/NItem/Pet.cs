/*
 * Supplies the item behaviour for pets: the PetSet popup, a required level read from the pet row,
 * no consumable data, and display methods that build their info through PetInfo for the bag, suit,
 * storage, auction and shop views. Bag and megaphone display share one sequence. It shows the item
 * alone or compared with a deck pet, then sets the equip and unequip buttons from whether the item
 * sits in the deck. It then blocks equipping for an expired period, and when the suit's pet group
 * is hidden it switches the suit panel to the pet tab and picks a deck slot. All deck reads go
 * through the user's PetDeck.SlotTree.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NItem
{
    using System;
    using Logic.NTable.NFlyweight.NItem;
    using static Logic.NFeature.NProperty.PetDeck;
    using NGameObject.NObject.NField.NControl.NItemInfoPopup;
    using NGameProcess.NField.NFunction.NUI.NItemInfoPopup;

    class Pet : IStrategy, Swift.Infra.NFlyweight.IStrategy
    {
        public Pet() { }

        public string Type { get { return "Pet"; } }

        public NGameObject.NControl.ItemInfoPopup.PopupType GetPopupType(Item.BinaryFlyweight flyweight) { return NGameObject.NControl.ItemInfoPopup.PopupType.PetSet; }

        public int GetConsumableRequiredLevel(Item.BinaryFlyweight flyweight) { return -1; }

        public string GetConsumableDescription(Item.BinaryFlyweight flyweight) { return string.Empty; }
        
        /// <summary>
        /// The required level comes from the pet row's Level, while GetConsumableRequiredLevel
        /// returns -1 for pets.
        /// </summary>
        public int GetRequiredLevel(Item.BinaryFlyweight flyweight) { return flyweight.Pet.Level; }

        public void ShowBagItemInfo(Logic.NFeature.Item logicItem)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.ItemInfoPopup popup = field.ItemInfoPopup.Control;

            // Ends holding the first non-null item in SlotTree order, because a null slot item
            // leaves the variable null and the next slot is tried. It stays null only when no slot
            // holds an item.
            Logic.NFeature.Item equipPetItem = null;
            foreach (Slot slot in Logic.Static.Entity.User.PetDeck.SlotTree.Values)
            {
                if (equipPetItem == null) { equipPetItem = slot.item; }
            }
            
            // With no pet in the deck the item is shown alone; otherwise it is compared against
            // the first pet found above.
            if (equipPetItem == null) { PetInfo.ShowInfo(logicItem, true); }
            else { PetInfo.ShowBagItemComparedInfo(logicItem, equipPetItem); }
            
            bool isEquipped = false;
            // Reference comparison: the item counts as equipped only if that very object sits in a
            // slot.
            foreach (Slot slot in Logic.Static.Entity.User.PetDeck.SlotTree.Values)
            {
                if (slot.item == logicItem)
                {
                    isEquipped = true;
                    break;
                }
            }

            // Exactly one of the two buttons is enabled, chosen by the check above.
            if (isEquipped)
            {
                popup.PetPopupSet.UnEquipButton.Enable();
                popup.PetPopupSet.EquipButton.Disable();
            }
            else
            {
                popup.PetPopupSet.EquipButton.Enable();
                popup.PetPopupSet.UnEquipButton.Disable();
            }

            // The expiry check runs after the buttons are set. For a finite period with TermDate 0
            // whose EndTime is before the local server time, SetState(false, true) is applied over
            // the equip button's enabled state; moving this above the button block would lose it.
            Logic.NFeature.NItem.Period period = logicItem.Period;
            if (!period.IsInfinite)
            {
                DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
                if (period.TermDate == 0 && period.EndTime < now) { popup.PetPopupSet.EquipButton.SetState(false, true); }
            }

            NGameObject.NControl.NTransactionSet.Pet pet = NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.PetGroup;
            // The suit panel is switched only when its pet group is not already active in the
            // hierarchy, so an open pet tab keeps its current slot selection.
            if (!pet.gameObject.activeInHierarchy)
            {
                // Both the selected tab code and the tab control are set to the Pet tab. The
                // equip, cash equip, info, jewel and swap parts are then hidden before the pet
                // group is shown.
                NGameObject.NObject.Static.Instance.Field.Suit.SelectedSuitTabCode = NGameObject.NControl.NTransactionSet.Suit.ETab.Pet.ToString();
                NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.Tab.Change((byte)NGameObject.NControl.NTransactionSet.Suit.ETab.Pet);
                NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.EquipGroup.SetActive(false);
                NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.CashEquipGroup.SetActive(false);
                NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.InfoObject.SetActive(false);
                NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.JewelGroup.gameObject.SetActive(false);
                NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.SwapButton.gameObject.SetActive(false);

                pet.gameObject.SetActive(true);
                
                // Counts up from 0 while each slot's offset is not above the counter, stopping at
                // the first slot whose offset is larger. With slots at offsets 0 and 2 in that
                // order it stops at 1; with 0, 1 and 2 it reaches 3.
                Byte offset = 0;
                foreach (Slot slot in Logic.Static.Entity.User.PetDeck.SlotTree.Values)
                {
                    if (offset < slot.offset) { break; }
                    offset++;
                }

                // A result of 3 or more falls back to 0. The same value then drives the tab enum,
                // the slot tab and the deck slot reset, so the three stay in step.
                if (offset >= 3) { offset = 0; }
                pet.SelectedTab = (NGameObject.NControl.NTransactionSet.Pet.ETab)offset;
                pet.SlotTab.Change(offset);
                NGameProcess.NField.NFunction.Pet.ResetPetDeckSlot(offset);
            }
        }
        
        /// <summary>
        /// The suit view shows the item alone, passing false where the bag view passes true.
        /// </summary>
        public void ShowSuitItemInfo(Logic.NFeature.Item logicItem) { PetInfo.ShowInfo(logicItem, false); }
        
        /// <summary>
        /// The storage, storage bag and auction views build an ItemInfo from the owned item with
        /// ReadInfo. The shop views below use ReadDummyInfo instead, since they receive only the
        /// table row.
        /// </summary>
        public void ShowStorageItemInfo(Logic.NFeature.Item logicItem)
        {
            ItemInfo itemInfo = PetInfo.ReadInfo(logicItem, 1);
            PetInfo.ShowStorageItemInfo(itemInfo, logicItem);
        }

        public void ShowStorageBagItemInfo(Logic.NFeature.Item logicItem)
        {
            ItemInfo itemInfo = PetInfo.ReadInfo(logicItem, 1);
            PetInfo.ShowStorageBagItemInfo(itemInfo);
        }

        public void ShowDummyItemInfo(Item.BinaryFlyweight flyweight, int upgradeLevel = 0) { PetInfo.ShowInfo(flyweight); }
        
        public void ShowDummyItemShopBuyItemInfo(Item.BinaryFlyweight flyweight, int price)
        {
            ItemInfo itemInfo = PetInfo.ReadDummyInfo(flyweight);
            PetInfo.ShowItemShopBuyItemInfo(itemInfo, price);
        }

        public void ShowDummyItemShopSellItemInfo(Item.BinaryFlyweight flyweight, int price)
        {
            ItemInfo itemInfo = PetInfo.ReadDummyInfo(flyweight);
            PetInfo.ShowItemShopSellItemInfo(itemInfo, price);
        }

        public void ShowDummyGoldLeafShopBuyItemInfo(Item.BinaryFlyweight flyweight, int price)
        {
            ItemInfo itemInfo = PetInfo.ReadDummyInfo(flyweight);
            PetInfo.ShowGoldLeafShopBuyItemInfo(itemInfo, price);
        }
        
        public void ShowAuctionBuyItemInfo(Logic.NFeature.Item logicItem, long price, Logic.NFeature.NProperty.Auction.AuctionItem auctionItem)
        {
            ItemInfo itemInfo = PetInfo.ReadInfo(logicItem, 1);
            PetInfo.ShowAuctionBuyItemInfo(itemInfo, price);
        }

        public void ShowAuctionSellItemInfo(Logic.NFeature.Item logicItem)
        {
            ItemInfo itemInfo = PetInfo.ReadInfo(logicItem, 1);
            PetInfo.ShowAuctionSellItemInfo(itemInfo);
        }

        /// <summary>
        /// Each shop feature has two overloads: one takes a shop list row, the other a store
        /// product row. Each passes its row on unchanged to the matching PetInfo call.
        /// </summary>
        public void ShowDummyEventCoinShopBuyItemInfo(Item.BinaryFlyweight flyweight, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight)
        {
            ItemInfo itemInfo = PetInfo.ReadDummyInfo(flyweight);
            PetInfo.ShowEventCoinShopBuyItemInfo(itemInfo, shopItemFlyweight);
        }
        
        public void ShowDummyEventCoinShopBuyItemInfo(Item.BinaryFlyweight flyweight, Logic.NTable.NFlyweight.NStore.ProductList.Flyweight productListFlyweight)
        {
            ItemInfo itemInfo = PetInfo.ReadDummyInfo(flyweight);
            PetInfo.ShowEventCoinShopBuyItemInfo(itemInfo, productListFlyweight);
        }

        public void ShowDummyEventCoinShopSellItemInfo(Item.BinaryFlyweight flyweight, int price)
        {
            ItemInfo itemInfo = PetInfo.ReadDummyInfo(flyweight);
            PetInfo.ShowEventCoinShopSellItemInfo(itemInfo, price);
        }

        public void ShowDummyMureungShopBuyItemInfo(Item.BinaryFlyweight flyweight, int price, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight)
        {
            ItemInfo itemInfo = PetInfo.ReadDummyInfo(flyweight);
            PetInfo.ShowDummyMureungShopBuyItemInfo(itemInfo, price, shopItemFlyweight);
        }

        public void ShowDummyMureungShopBuyItemInfo(Item.BinaryFlyweight flyweight, int price, Logic.NTable.NFlyweight.NStore.ProductList.Flyweight productListFlyweight)
        {
            ItemInfo itemInfo = PetInfo.ReadDummyInfo(flyweight);
            PetInfo.ShowDummyMureungShopBuyItemInfo(itemInfo, price, productListFlyweight);
        }

        /// <summary>
        /// The event count limit goes through EquipInfo's dummy info and update calls, with 0
        /// passed as the second argument to ReadDummyInfo.
        /// </summary>
        public void UpdateEventCountLimit(Item.BinaryFlyweight flyweight, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight)
        {
            ItemInfo itemInfo = EquipInfo.ReadDummyInfo(flyweight, 0);
            EquipInfo.UpdateEventCoinShopCountLimit(itemInfo, shopItemFlyweight);
        }

        public void UpdateEventCountLimit(Item.BinaryFlyweight flyweight, Logic.NTable.NFlyweight.NStore.ProductList.Flyweight productListFlyweight)
        {
            ItemInfo itemInfo = EquipInfo.ReadDummyInfo(flyweight, 0);
            EquipInfo.UpdateEventCoinShopCountLimit(itemInfo, productListFlyweight);
        }

        /// <summary>
        /// Runs the same steps as ShowBagItemInfo, line for line: the compare view, the equip
        /// button state, the expiry block and the suit panel switch. A change to one of them
        /// usually needs the same change in the other.
        /// </summary>
        public void ShowMegaphoneItemInfo(Logic.NFeature.Item logicItem)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.ItemInfoPopup popup = field.ItemInfoPopup.Control;

            Logic.NFeature.Item equipPetItem = null;
            foreach (Slot slot in Logic.Static.Entity.User.PetDeck.SlotTree.Values)
            {
                if (equipPetItem == null) { equipPetItem = slot.item; }
            }
            
            if (equipPetItem == null) { PetInfo.ShowInfo(logicItem, true); }
            else { PetInfo.ShowBagItemComparedInfo(logicItem, equipPetItem); }
            
            bool isEquipped = false;
            foreach (Slot slot in Logic.Static.Entity.User.PetDeck.SlotTree.Values)
            {
                if (slot.item == logicItem)
                {
                    isEquipped = true;
                    break;
                }
            }

            if (isEquipped)
            {
                popup.PetPopupSet.UnEquipButton.Enable();
                popup.PetPopupSet.EquipButton.Disable();
            }
            else
            {
                popup.PetPopupSet.EquipButton.Enable();
                popup.PetPopupSet.UnEquipButton.Disable();
            }

            Logic.NFeature.NItem.Period period = logicItem.Period;
            if (!period.IsInfinite)
            {
                DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
                if (period.TermDate == 0 && period.EndTime < now) { popup.PetPopupSet.EquipButton.SetState(false, true); }
            }

            NGameObject.NControl.NTransactionSet.Pet pet = NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.PetGroup;
            if (!pet.gameObject.activeInHierarchy)
            {
                NGameObject.NObject.Static.Instance.Field.Suit.SelectedSuitTabCode = NGameObject.NControl.NTransactionSet.Suit.ETab.Pet.ToString();
                NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.Tab.Change((byte)NGameObject.NControl.NTransactionSet.Suit.ETab.Pet);
                NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.EquipGroup.SetActive(false);
                NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.CashEquipGroup.SetActive(false);
                NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.InfoObject.SetActive(false);
                NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.JewelGroup.gameObject.SetActive(false);
                NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.SwapButton.gameObject.SetActive(false);

                pet.gameObject.SetActive(true);
                
                Byte offset = 0;
                // Same slot search as in the bag path: it stops at the first slot whose offset
                // exceeds the counter.
                foreach (Slot slot in Logic.Static.Entity.User.PetDeck.SlotTree.Values)
                {
                    if (offset < slot.offset) { break; }
                    offset++;
                }

                if (offset >= 3) { offset = 0; }
                pet.SelectedTab = (NGameObject.NControl.NTransactionSet.Pet.ETab)offset;
                pet.SlotTab.Change(offset);
                NGameProcess.NField.NFunction.Pet.ResetPetDeckSlot(offset);
            }
        }

        /// <summary>
        /// Like ShowDummyItemInfo, this shows the table row through the flyweight overload of
        /// PetInfo.ShowInfo.
        /// </summary>
        public void ShowDummyGoldAppleItemInfo(Item.BinaryFlyweight flyweight, int upgradeLevel = 0) { PetInfo.ShowInfo(flyweight); }
    }
}
