/*
 * Opens the field's item information popup and fills it for one item by handing the rendering to a
 * strategy object tied to that item's table data. Each Show…Info method takes the item's
 * flyweight, reads its paired client flyweight, and calls the matching method on that flyweight's
 * Type as an IStrategy. ShowItem, ShowBagItem and ShowSuitItem manage the single popup kept on the
 * shared Field: they reuse it when it is loaded, or else load it and finish in a completion
 * callback that wires every button handler and then draws the focused item. Close clears the
 * focus, unloads the popup and empties the field slot, so the next show loads it again.
 */
namespace NGameProcess.NField.NFunction.NUI
{
	using Swift.Infra;
	using NGameObject.NObject;
	using NGameProcess.NField.NFunction.NResource.NUI;
	using NGameProcess.NField.NFunction.NStrategy.NItem;
	using System.Collections.Generic;
	using UIBase.NComponent;
	using ItemInfoPopupControl = NGameObject.NObject.NField.NControl.ItemInfoPopup;
	using Handler = NGameProcess.NField.NHandler;

	/// <summary>
	/// Holds no state of its own; everything it shares between calls lives on the Field object,
	/// namely the ItemInfoPopup reference and its FocusItem.
	/// </summary>
	public static class ItemInfoPopup
	{
		/// <summary>
		/// 아이템 정보를 보여준다.
		/// 
		/// 장착중인 아이템이면 장착 아이템에 대한 정보를
		/// 그렇지 않으면 가방 아이템에 대한 정보를 보여준다.
		/// </summary>
		public static void ShowItem(Logic.NFeature.Item item)
		{
			// An item counts as equipped when any suit slot holds an item with the same ItemNo, so
			// the match is by item number and not by object identity.
			bool equipping = false;
			foreach (KeyValuePair<ulong, Logic.NFeature.NProperty.Suit.Slot> pair in Logic.Static.Entity.User.Property.Suit.SlotTree)
				if (item.Base.ItemNo == pair.Value.Item.Base.ItemNo)
				{
					equipping = true;
					// One match settles the question, so the scan stops at the first slot that
					// holds the item.
					break;
				}

			// Equipped items get the suit view and every other item gets the bag view; the loading
			// and reuse logic of both paths is the same.
			if (equipping)
				ShowSuitItem(item);
			else
				ShowBagItem(item);
		}


		public static void ShowBagItem(Logic.NFeature.Item item)
		{
            if (Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._ITEMPOPUP_REFACTORING_2017_08])
            {
            }
            else
            {

			    Field field = global::NGameObject.NObject.Static.Instance.Field;

			    // A loaded popup already has its handlers wired by BuildItemInfoPopup, so only the
			    // focus is swapped and the bag view is redrawn at once.
			    if (null != field.ItemInfoPopup)
			    {
				    field.ItemInfoPopup.FocusItem = item;
				    ShowBagItemInfo(item);
				    return;
			    }

                // First show: Load returns the control, and OnLoadCompleteForSuitBagItem finishes
                // the work. That callback reads both field.ItemInfoPopup and its FocusItem back
                // from the field, so both must be assigned by the time loading completes.
                field.ItemInfoPopup = Loader<ItemInfoPopupControl>.Load(OnLoadCompleteForSuitBagItem);
                field.ItemInfoPopup.FocusItem = item;
            }
		}


		public static void ShowSuitItem(Logic.NFeature.Item item)
		{
            if (Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._ITEMPOPUP_REFACTORING_2017_08])
            {
            }
            else
            {
			    Field field = global::NGameObject.NObject.Static.Instance.Field;

			    if (null != field.ItemInfoPopup)
			    {
				    field.ItemInfoPopup.FocusItem = item;
				    // FocusItem was set to item on the line above, so this draws the same item
				    // that was passed in.
				    ShowSuitItemInfo(field.ItemInfoPopup.FocusItem);
				    return;
			    }

                // Same load path as ShowBagItem, but the completion callback draws the equipped
                // view and does not touch field.Suit.
                field.ItemInfoPopup = Loader<ItemInfoPopupControl>.Load(OnLoadCompleteForEquippedItem);
                field.ItemInfoPopup.FocusItem = item;
            }
		}


		public static void ShowBagItemInfo(Logic.NFeature.Item logicItem)
		{
			// Dispatch pattern shared by every Show method below: the table flyweight's pair is
			// taken as the client BinaryFlyweight, and that flyweight's Type is used as the
			// IStrategy. This relies on each item flyweight being paired that way.
			Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight = logicItem.Base.Flyweight;
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight binary = flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			IStrategy itemStrategy = binary.Type as IStrategy;
			itemStrategy.ShowBagItemInfo(logicItem);

			Field field = global::NGameObject.NObject.Static.Instance.Field;
			// The register button belongs to the loaded popup; with no popup on the field, the
			// method stops after the strategy call.
			if (null == field.ItemInfoPopup)
				return;

			NGameObject.NControl.ItemInfoPopup itemInfoPopupObject = field.ItemInfoPopup.Control;
			// The quick-slot register button lives on the consumable sub-popup, and its state is
			// recomputed on every bag view.
			SetRegistButton(flyweight, itemInfoPopupObject.ConsumableInfoPopup.RegistButton);
		}


		public static void ShowMegaphoneItemInfo(Logic.NFeature.Item logicItem)
		{
			
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight binary = logicItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			IStrategy itemStrategy = binary.Type as IStrategy;
			itemStrategy.ShowMegaphoneItemInfo(logicItem);
		}

		public static void SetRegistButton(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, CUIButton button)
		{
			// The button is enabled for any QuickSlotPlace other than None; an item whose place is
			// None gets a disabled button.
			if (Logic.NTable.NFlyweight.NItem.Item.EQuickSlotPlace.None != flyweight.QuickSlotPlace)
				button.Enable();
			else
				button.Disable();
		}

		public static void ShowSuitItemInfo(Logic.NFeature.Item logicItem)
		{
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight binary = logicItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			IStrategy itemStrategy = binary.Type as IStrategy;
			itemStrategy.ShowSuitItemInfo(logicItem);
		}

		public static void ShowStorageItemInfo(Logic.NFeature.Item logicItem)
		{
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight binary = logicItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			IStrategy itemStrategy = binary.Type as IStrategy;
			itemStrategy.ShowStorageItemInfo(logicItem);
		}

		public static void ShowStorageBagItemInfo(Logic.NFeature.Item logicItem)
		{
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight binary = logicItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			IStrategy itemStrategy = binary.Type as IStrategy;
			itemStrategy.ShowStorageBagItemInfo(logicItem);
		}

		public static void ShowAuctionSellItemInfo(Logic.NFeature.Item logicItem)
		{
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight binary = logicItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			IStrategy itemStrategy = binary.Type as IStrategy;
			itemStrategy.ShowAuctionSellItemInfo(logicItem);


		}

		/// <summary>
		/// When auctionItem is omitted, null is passed on to the strategy unchanged.
		/// </summary>
		public static void ShowAuctionBuyItemInfo(Logic.NFeature.Item logicItem, long price, Logic.NFeature.NProperty.Auction.AuctionItem auctionItem = null)
		{
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight binary = logicItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			IStrategy itemStrategy = binary.Type as IStrategy;
			itemStrategy.ShowAuctionBuyItemInfo(logicItem, price, auctionItem);
		}

		/// <summary>
		/// Works from a table flyweight alone, with no owned item instance; upgradeLevel is 0
		/// unless the caller gives one.
		/// </summary>
		public static void ShowDummyItemInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, int upgradeLevel = 0)
		{
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight binary = flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			IStrategy itemStrategy = binary.Type as IStrategy;
			itemStrategy.ShowDummyItemInfo(flyweight, upgradeLevel);
		}

		public static void ShowDummyItemShopBuyItemInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, int price)
		{
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight binary = flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			IStrategy itemStrategy = binary.Type as IStrategy;
			itemStrategy.ShowDummyItemShopBuyItemInfo(flyweight, price);
		}

		public static void ShowDummyItemShopSellItemInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, int price)
		{
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight binary = flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			IStrategy itemStrategy = binary.Type as IStrategy;
			itemStrategy.ShowDummyItemShopSellItemInfo(flyweight, price);	
		}

		public static void ShowDummyGoldLeafShopBuyItemInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, int price)
		{
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight binary = flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			IStrategy itemStrategy = binary.Type as IStrategy;
			itemStrategy.ShowDummyGoldLeafShopBuyItemInfo(flyweight, price);
		}

		/// <summary>
		/// This overload takes shop-list data, and the next one takes store product-list data. Both
		/// draw the buy view first and then refresh the event count limit from the same source.
		/// </summary>
		public static void ShowDummyEventCoinItemShopBuyItemInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight)
		{
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight binary = flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			IStrategy itemStrategy = binary.Type as IStrategy;
			itemStrategy.ShowDummyEventCoinShopBuyItemInfo(flyweight, shopItemFlyweight);
			itemStrategy.UpdateEventCountLimit(flyweight, shopItemFlyweight);
		}

		public static void ShowDummyEventCoinItemShopBuyItemInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, Logic.NTable.NFlyweight.NStore.ProductList.Flyweight productListFlyweight)
		{
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight binary = flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			IStrategy itemStrategy = binary.Type as IStrategy;
			// Same two steps as the shop-list overload, in the same order, so the limit is written
			// over a view that has already been drawn.
			itemStrategy.ShowDummyEventCoinShopBuyItemInfo(flyweight, productListFlyweight);
			itemStrategy.UpdateEventCountLimit(flyweight, productListFlyweight);
		}

		public static void ShowDummyEventCoinShopSellItemInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, int price)
		{
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight binary = flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			IStrategy itemStrategy = binary.Type as IStrategy;
			itemStrategy.ShowDummyEventCoinShopSellItemInfo(flyweight, price);
		}

		public static void ShowDummyMureungShopBuyItemInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, int price, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight)
		{
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight binary = flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			IStrategy itemStrategy = binary.Type as IStrategy;
			// The two Mureung overloads differ only in where the shop data comes from: a shop-list
			// entry here, or a store product-list entry in the next one.
			itemStrategy.ShowDummyMureungShopBuyItemInfo(flyweight, price, shopItemFlyweight);
		}

		public static void ShowDummyMureungShopBuyItemInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, int price, Logic.NTable.NFlyweight.NStore.ProductList.Flyweight productListFlyweight)
		{
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight binary = flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			IStrategy itemStrategy = binary.Type as IStrategy;
			itemStrategy.ShowDummyMureungShopBuyItemInfo(flyweight, price, productListFlyweight);
		}

		/// <summary>
		/// Makes the same two calls as the shop-list ShowDummyEventCoinItemShopBuyItemInfo, so
		/// refreshing the count limit also redraws the whole buy view.
		/// </summary>
		public static void UpdateEventCoinShopCountLimit(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight)
		{
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight binary = flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			IStrategy itemStrategy = binary.Type as IStrategy;
			itemStrategy.ShowDummyEventCoinShopBuyItemInfo(flyweight, shopItemFlyweight);
			itemStrategy.UpdateEventCountLimit(flyweight, shopItemFlyweight);
		}

		public static void ShowDummyGoldAppleItemInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight)
		{
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight binary = flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			IStrategy itemStrategy = binary.Type as IStrategy;
			// Callers supply only the flyweight; the strategy's second argument is always 0 here.
			itemStrategy.ShowDummyGoldAppleItemInfo(flyweight, 0);
		}

		public static void Close()
		{
			// Expects the popup to be loaded, because it dereferences field.ItemInfoPopup without
			// checking it.
			Field field = global::NGameObject.NObject.Static.Instance.Field;

			// The focus is cleared before unloading. The field slot is then set to null so that
			// the next ShowBagItem or ShowSuitItem loads the popup again instead of reusing an
			// unloaded one.
			field.ItemInfoPopup.FocusItem = null;
			Loader<ItemInfoPopupControl>.Unload(field.ItemInfoPopup);
			field.ItemInfoPopup = null;
		}

		private static void OnLoadCompleteForSuitBagItem(ItemInfoPopupControl objectControl)
		{
			BuildItemInfoPopup(objectControl);
			Field field = global::NGameObject.NObject.Static.Instance.Field;
			// Only the bag path copies the focused item into field.Suit.FocusStorageItem, and it
			// does so before drawing the view.
			field.Suit.FocusStorageItem = field.ItemInfoPopup.FocusItem;
			ShowBagItemInfo(field.ItemInfoPopup.FocusItem);
		}

		private static void OnLoadCompleteForEquippedItem(ItemInfoPopupControl objectControl)
		{
			BuildItemInfoPopup(objectControl);
			Field field = global::NGameObject.NObject.Static.Instance.Field;
			// The equipped path draws the view straight away and leaves field.Suit unchanged.
			ShowSuitItemInfo(field.ItemInfoPopup.FocusItem);
		}

		private static void BuildItemInfoPopup(ItemInfoPopupControl objectControl)
		{
			Field field = global::NGameObject.NObject.Static.Instance.Field;
			// The control handed to the callback must be the one ShowBagItem or ShowSuitItem
			// stored on the field, because every line below goes through field.ItemInfoPopup
			// rather than objectControl.
			Trace.Assert(objectControl == field.ItemInfoPopup);

			// The popup is enabled before the handlers are attached; all sub-popups below hang off
			// this one control.
			field.ItemInfoPopup.Control.Enable(true);

			//장비 아이템
			field.ItemInfoPopup.Control.EquipInfoPopupSet.CloseButton.Handler = new Handler.NControl.NItemInfoEquipment.Close();
			// Every button gets its own new handler instance, so no handler object is shared
			// between buttons.
			field.ItemInfoPopup.Control.EquipInfoPopupSet.EquipButton.Handler = new Handler.NControl.NItemInfoEquipment.Equip();
			field.ItemInfoPopup.Control.EquipInfoPopupSet.UnEquipButton.Handler = new Handler.NControl.NItemInfoEquipment.UnEquip();
			field.ItemInfoPopup.Control.EquipInfoPopupSet.DropButton.Handler = new Handler.NControl.NItemInfoEquipment.Drop();
			field.ItemInfoPopup.Control.EquipInfoPopupSet.ValuationButton.Handler = new Handler.NControl.NItemInfoEquipment.Valuation();
			field.ItemInfoPopup.Control.EquipInfoPopupSet.ValuationRetryButton.Handler = new Handler.NControl.NItemInfoEquipment.ValuationRetry();
			field.ItemInfoPopup.Control.EquipInfoPopupSet.UpgradeButton.Handler = new Handler.NControl.NOption.OpenUpgrade();
			field.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.LeftButton.Handler = new Handler.NControl.NItemInfoEquipment.LeftCompare();
			field.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.RightButton.Handler = new Handler.NControl.NItemInfoEquipment.RightCompare();
			// The set popups inside both the single view and the compare view close through the
			// same CloseSetPopup handler type.
			field.ItemInfoPopup.Control.EquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
			field.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();

			// 캐쉬 장비 아이템
			field.ItemInfoPopup.Control.CashEquipInfoPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Close();
			// The cash equipment set is wired with exactly the same handler types as the normal
			// equipment set above.
			field.ItemInfoPopup.Control.CashEquipInfoPopupSet.EquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Equip();
			field.ItemInfoPopup.Control.CashEquipInfoPopupSet.UnEquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.UnEquip();
			field.ItemInfoPopup.Control.CashEquipInfoPopupSet.DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Drop();
			field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ValuationButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Valuation();
			field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ValuationRetryButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.ValuationRetry();
			field.ItemInfoPopup.Control.CashEquipInfoPopupSet.UpgradeButton.Handler = new NGameProcess.NField.NHandler.NControl.NOption.OpenUpgrade();
			field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ComparedItemInfoPopup.LeftButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.LeftCompare();
			field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ComparedItemInfoPopup.RightButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.RightCompare();
			field.ItemInfoPopup.Control.CashEquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
			field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();

			//소비 아이템
			field.ItemInfoPopup.Control.ConsumableInfoPopup.CloseButton.Handler = new Handler.NControl.NItemInfoConsume.Close();
			field.ItemInfoPopup.Control.ConsumableInfoPopup.UseButton.Handler = new Handler.NControl.NItemInfoConsume.Use();
			// The consumable Sell button is wired to the consumable Drop handler.
			field.ItemInfoPopup.Control.ConsumableInfoPopup.SellButton.Handler = new Handler.NControl.NItemInfoConsume.Drop();
			field.ItemInfoPopup.Control.ConsumableInfoPopup.RegistButton.Handler = new Handler.NControl.NItemInfoConsume.Regist();
			field.ItemInfoPopup.Control.ConsumableInfoPopup.RateInfoButton.Handler = new Handler.NControl.NItemInfoConsume.RateInfo();

			//기타 아이템
			field.ItemInfoPopup.Control.EtcInfoPopup.CloseButton.Handler = new Handler.NControl.NItemInfoEtc.Close();
			field.ItemInfoPopup.Control.EtcInfoPopup.DropButton.Handler = new Handler.NControl.NItemInfoEtc.Drop();
			field.ItemInfoPopup.Control.EtcInfoPopup.BagUseSet_UseButton.Handler = new Handler.NControl.NItemInfoEtc.Use();
			// In the etc sub-popup, both the main drop button and the bag-use drop button get the
			// Drop handler type.
			field.ItemInfoPopup.Control.EtcInfoPopup.BagUseSet_DropButton.Handler = new Handler.NControl.NItemInfoEtc.Drop();

            //펫 아이템
            field.ItemInfoPopup.Control.PetPopupSet.CloseButton.Handler = new Handler.NControl.NItemInfoPet.Close();
            field.ItemInfoPopup.Control.PetPopupSet.EquipButton.Handler = new Handler.NControl.NItemInfoPet.Equip();
            field.ItemInfoPopup.Control.PetPopupSet.DropButton.Handler = new Handler.NControl.NItemInfoPet.Drop();
            // The pet UnEquip button is wired to the Release handler.
            field.ItemInfoPopup.Control.PetPopupSet.UnEquipButton.Handler = new Handler.NControl.NItemInfoPet.Release();
            field.ItemInfoPopup.Control.PetPopupSet.ComparedItemLeftButton.Handler = new Handler.NControl.NItemInfoPet.Left();
            field.ItemInfoPopup.Control.PetPopupSet.ComparedItemRightButton.Handler = new Handler.NControl.NItemInfoPet.Right();

			// Pet equipment has its own sub-popup with its own handler group, kept apart from
			// PetPopupSet.
			field.ItemInfoPopup.Control.PetEquipPopup.CloseButton.Handler = new Handler.NControl.NItemInfoPetEquip.Close();
			field.ItemInfoPopup.Control.PetEquipPopup.EquipButton.Handler = new Handler.NControl.NItemInfoPetEquip.Equip();
			field.ItemInfoPopup.Control.PetEquipPopup.UnEquipButton.Handler = new Handler.NControl.NItemInfoPetEquip.UnEquip();
			field.ItemInfoPopup.Control.PetEquipPopup.DropButton.Handler = new Handler.NControl.NItemInfoPetEquip.Drop();

            //버릴 세트
            field.ItemInfoPopup.Control.DropPopup.ConfirmButton.Handler = new Handler.NControl.NItemInfoDrop.Confirm();
            field.ItemInfoPopup.Control.DropPopup.CancelButton.Handler = new Handler.NControl.NItemInfoDrop.Cancel();
		}

	}
}
