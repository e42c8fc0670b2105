/*
 * Handles the equipped pet-accessory slot. A tap shows the worn accessory in the item info popup,
 * and a long press opens the shortcut-registration popup listing wearable accessories from the
 * bag. OnUp saves the accessory's flyweight and level in this instance's fields before loading the
 * info popup. The instance LoadComplete callbacks read those fields back once the popup arrives,
 * so the same handler object must receive both. The registration path filters the bag exactly as
 * PetEquipRegist does, but its callbacks show the reset-slot button and bind it to
 * TouchPetEquipItem for the selected tab.
 */
using Logic.NBranch;
using Logic.NTable.NFlyweight.NItem;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using ClientLogic.Table.NFlyweight.NItem;
using Swift.Infra;

namespace NGameProcess.NField.NHandler.NControl.NTransactionSetPet
{
	/// <summary>
	/// 펫 장착 가방UI ButtonHandler
	/// </summary>
	public class PetEquipSlot : NBase.NObject.IHandler
	{
		/// <summary>
		/// Accessory captured by OnUp and shown by LoadComplete; it stays null until a tap on a
		/// filled slot.
		/// </summary>
		private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight focusFlyweight;
		/// <summary>
		/// Level index of the captured accessory, passed together with focusFlyweight to ShowInfo.
		/// </summary>
		private int focusEquipLevel;
		public PetEquipSlot()
		{
		}
		
		public void OnDown()
		{
		}
		/// <summary>
		/// Unlike a tap, a long press opens the registration list whether or not an accessory is
		/// already worn, as long as the selected tab has a deck slot.
		/// </summary>
		public void OnLongDown()
		{
			
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			byte selectedSlotIndex = (byte)field.Suit.Control.suit.PetGroup.SelectedTab;
			Logic.NFeature.NProperty.PetDeck.Slot petDeckSlot = null;
			if(!Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(selectedSlotIndex, out petDeckSlot)){
				return;
			}
			
			// 단축등록UI load
			if(field.ShortcutsRegistPopup != null){
				return;
			}
			
			field.ShortcutsRegistPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ShortcutsRegistPopup>.Load(LoadCompleteShortcutsRegistPopup);
			System.Collections.Generic.Dictionary<int, NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Slot> dicSlot = field.ShortcutsRegistPopup.DicSlot;
			// Clearing first means the list holds only the rows added below.
			dicSlot.Clear();
			foreach(System.Collections.Generic.KeyValuePair<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight, Logic.NFeature.NProperty.Bag.Sort> entry in Logic.Static.Entity.User.Bag.SortTree)
			{
				// 펫 악세사리 아이템이 아니면 리턴
				if(entry.Key.PetEquip.Null){
					continue;
				}
					
				int myLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value; 
					
				// 레벨이 낮으면 리턴
				if(myLevel < entry.Key.PetEquip.Level){
					continue;
				}
				
				// Equip code of the pet in the selected slot, which the item's EquipCodeTree must
				// contain. A pet without an equip code lists nothing.
				Logic.NTable.NFlyweight.NItem.PetEquipCode.BinaryFlyweight petEquipCode = petDeckSlot.item.Base.Flyweight.Pet.DummyCode.Pet.EquipCode;
				if(petEquipCode == null || !entry.Key.PetEquip.EquipCodeTree.ContainsKey(petEquipCode)){
					continue;
				}
				
				// The `as` cast yields null when pair is not the client-side flyweight type, and
				// that null is stored on every row for this item.
				ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight flyweight = entry.Key.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
				
				// One row per owned item, so two copies of the same accessory make two rows.
				foreach(Logic.NFeature.Item itemInfo in entry.Value)
				{
					NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Slot slot = new NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Slot();
					slot.ItemNo = itemInfo.Base.ItemNo;
					slot.Flyweight = flyweight;
					
					// 기간제 종료여부
					if(itemInfo.Period != null){
						slot.IsExpired = itemInfo.Period.IsExpire;
					}
					else{
						slot.IsExpired = false;
					}
					
					// Using the current count as the key numbers rows 0, 1, 2 and so on in order.
					// The callbacks later size the list by DicSlot.Count.
					dicSlot.Add(dicSlot.Count, slot);
				}
			}
			field.ShortcutsRegistPopup.DicSlot = dicSlot;
		}
		
		public void OnHover()
		{
		}
		
		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// While the button reports LongDown the release is ignored, so a long press opens only
			// the registration list from OnLongDown.
			if(field.Suit.Control.suit.PetGroup.PetEquipItemButton.LongDown){
				return;
			}
			
			NGameObject.NControl.NTransactionSet.Pet tabButtonGroup = NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.PetGroup;
			
			// 탭이 선택되어 있지 않으면 리턴
			if(tabButtonGroup.SelectedTab == NGameObject.NControl.NTransactionSet.Pet.ETab.SlotMax)
			{
				return;
			}
			
			byte selectedSlotIndex = (byte)tabButtonGroup.SelectedTab;
			Logic.NFeature.NProperty.PetDeck.Slot petDeckSlot = null;
			if(!Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(selectedSlotIndex, out petDeckSlot)){
				return;
			}
			
			// 악세사리 없으면 리턴
			if(petDeckSlot.item.Pet.EquipItemFlyweight == null){
				return;
			}
			
			// Stored on the instance because LoadComplete runs later, after loading, and reads
			// these values rather than the deck slot.
			focusFlyweight = petDeckSlot.item.Pet.EquipItemFlyweight;
			focusEquipLevel = petDeckSlot.item.Pet.EquipItemLevel.Index.Value;
			
			// 아이템 팝업
			if(Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._ITEMPOPUP_REFACTORING_2017_08]){}
			else
			{
				// The same single-instance rule as the registration popup: an info popup that is
				// already open or loading blocks another.
				if(field.ItemInfoPopup != null){
					return;
				}
				
				field.ItemInfoPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Load(LoadComplete);
				// The deck slot is attached after Load returns, so it is in place for the callback
				// only if loading completes after this method.
				field.ItemInfoPopup.slot = petDeckSlot;
			}
		}
		/// <summary>
		/// Wires every button of the shared item info popup, not only the pet accessory panel, then
		/// shows the captured accessory through PetEquipInfo.ShowInfo. This typed overload applies
		/// no fonts.
		/// </summary>
		public void LoadComplete(ItemInfoPopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			Trace.Assert(objectControl == field.ItemInfoPopup);

			field.ItemInfoPopup.Control.Enable(true);

			// The equipment and cash-equipment panels get the same handler types for close,
			// set-popup close, equip, unequip and drop.
			field.ItemInfoPopup.Control.EquipInfoPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Close();
			field.ItemInfoPopup.Control.EquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
			field.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
			field.ItemInfoPopup.Control.EquipInfoPopupSet.EquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Equip();
			field.ItemInfoPopup.Control.EquipInfoPopupSet.UnEquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.UnEquip();
			field.ItemInfoPopup.Control.EquipInfoPopupSet.DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Drop();

			field.ItemInfoPopup.Control.CashEquipInfoPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Close();
			field.ItemInfoPopup.Control.CashEquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
			field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
			field.ItemInfoPopup.Control.CashEquipInfoPopupSet.EquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Equip();
			field.ItemInfoPopup.Control.CashEquipInfoPopupSet.UnEquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.UnEquip();
			field.ItemInfoPopup.Control.CashEquipInfoPopupSet.DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Drop();

			field.ItemInfoPopup.Control.ConsumableInfoPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoConsume.Close();
			field.ItemInfoPopup.Control.ConsumableInfoPopup.UseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoConsume.Use();
			field.ItemInfoPopup.Control.ConsumableInfoPopup.SellButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoConsume.Drop();
			field.ItemInfoPopup.Control.ConsumableInfoPopup.RegistButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoConsume.Regist();
			field.ItemInfoPopup.Control.ConsumableInfoPopup.RateInfoButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoConsume.RateInfo();
			field.ItemInfoPopup.Control.EtcInfoPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEtc.Close();
			field.ItemInfoPopup.Control.EtcInfoPopup.DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEtc.Drop();
			field.ItemInfoPopup.Control.EtcInfoPopup.BagUseSet_UseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEtc.Use();
			field.ItemInfoPopup.Control.EtcInfoPopup.BagUseSet_DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEtc.Drop();

			// The pet panel's unequip button is bound to the Release handler.
			field.ItemInfoPopup.Control.PetPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Close();
			field.ItemInfoPopup.Control.PetPopupSet.EquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Equip();
			field.ItemInfoPopup.Control.PetPopupSet.DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Drop();
			field.ItemInfoPopup.Control.PetPopupSet.UnEquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Release();
			field.ItemInfoPopup.Control.PetPopupSet.ComparedItemLeftButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Left();
			field.ItemInfoPopup.Control.PetPopupSet.ComparedItemRightButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Right();

			field.ItemInfoPopup.Control.PetEquipPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPetEquip.Close();
			field.ItemInfoPopup.Control.PetEquipPopup.EquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPetEquip.Equip();
			field.ItemInfoPopup.Control.PetEquipPopup.UnEquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPetEquip.UnEquip();
			field.ItemInfoPopup.Control.PetEquipPopup.DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPetEquip.Drop();

			// Confirm and cancel handlers for the drop dialog.
			field.ItemInfoPopup.Control.DropPopup.ConfirmButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoDrop.Confirm();
			field.ItemInfoPopup.Control.DropPopup.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoDrop.Cancel();

			// Relies on OnUp having set focusFlyweight and focusEquipLevel on this same instance.
			// Without that, the field defaults (null and 0) are passed.
			NGameProcess.NField.NFunction.NUI.NItemInfoPopup.PetEquipInfo.ShowInfo(this.focusFlyweight, this.focusEquipLevel, false);
		}
		
		
		/// <summary>
		/// Untyped overload: hands the loaded object to Field.LoadCompleteUI before touching
		/// field.ItemInfoPopup. It then repeats the same wiring, applies fonts, and shows the
		/// accessory.
		/// </summary>
		public void LoadComplete(
			UnityEngine.Object obj,
			NGameObject.NResource.IContext context)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			field.LoadCompleteUI(obj, context);

			field.ItemInfoPopup.Control.Enable(true);

			field.ItemInfoPopup.Control.EquipInfoPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Close();
			field.ItemInfoPopup.Control.EquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
			field.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
			field.ItemInfoPopup.Control.EquipInfoPopupSet.EquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Equip();
			field.ItemInfoPopup.Control.EquipInfoPopupSet.UnEquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.UnEquip();
			field.ItemInfoPopup.Control.EquipInfoPopupSet.DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Drop();

			field.ItemInfoPopup.Control.CashEquipInfoPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Close();
			field.ItemInfoPopup.Control.CashEquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
			field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
			field.ItemInfoPopup.Control.CashEquipInfoPopupSet.EquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Equip();
			field.ItemInfoPopup.Control.CashEquipInfoPopupSet.UnEquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.UnEquip();
			field.ItemInfoPopup.Control.CashEquipInfoPopupSet.DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Drop();

			field.ItemInfoPopup.Control.ConsumableInfoPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoConsume.Close();
			field.ItemInfoPopup.Control.ConsumableInfoPopup.UseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoConsume.Use();
			field.ItemInfoPopup.Control.ConsumableInfoPopup.SellButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoConsume.Drop();
			field.ItemInfoPopup.Control.ConsumableInfoPopup.RegistButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoConsume.Regist();
			field.ItemInfoPopup.Control.ConsumableInfoPopup.RateInfoButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoConsume.RateInfo();
			field.ItemInfoPopup.Control.EtcInfoPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEtc.Close();
			field.ItemInfoPopup.Control.EtcInfoPopup.DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEtc.Drop();
			field.ItemInfoPopup.Control.EtcInfoPopup.BagUseSet_UseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEtc.Use();
			field.ItemInfoPopup.Control.EtcInfoPopup.BagUseSet_DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEtc.Drop();


			field.ItemInfoPopup.Control.PetPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Close();
			field.ItemInfoPopup.Control.PetPopupSet.EquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Equip();
			field.ItemInfoPopup.Control.PetPopupSet.DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Drop();
			field.ItemInfoPopup.Control.PetPopupSet.UnEquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Release();
			field.ItemInfoPopup.Control.PetPopupSet.ComparedItemLeftButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Left();
			field.ItemInfoPopup.Control.PetPopupSet.ComparedItemRightButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Right();

			field.ItemInfoPopup.Control.PetEquipPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPetEquip.Close();
			field.ItemInfoPopup.Control.PetEquipPopup.EquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPetEquip.Equip();
			field.ItemInfoPopup.Control.PetEquipPopup.UnEquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPetEquip.UnEquip();
			field.ItemInfoPopup.Control.PetEquipPopup.DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPetEquip.Drop();

			field.ItemInfoPopup.Control.DropPopup.ConfirmButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoDrop.Confirm();
			field.ItemInfoPopup.Control.DropPopup.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoDrop.Cancel();

			// Fonts are set before ShowInfo fills the panel.
			Common.SetFont(field.ItemInfoPopup.Control);
			
			NGameProcess.NField.NFunction.NUI.NItemInfoPopup.PetEquipInfo.ShowInfo(this.focusFlyweight, this.focusEquipLevel, false);
		}
		
		/// <summary>
		/// Registration callback for the long-press path. Unlike PetEquipRegist, it shows the
		/// reset-slot button and gives it a TouchPetEquipItem handler for the selected tab, the
		/// same handler type each list row gets.
		/// </summary>
		private static void LoadCompleteShortcutsRegistPopup(NGameObject.NObject.NField.NControl.ShortcutsRegistPopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			// The loaded control must be the one OnLongDown stored on the field.
			Trace.Assert(objectControl == field.ShortcutsRegistPopup);
			
			field.ShortcutsRegistPopup.Control.Enable(true);
			
			field.ShortcutsRegistPopup.Control.InitSlotButton.gameObject.SetActive(true);
			field.ShortcutsRegistPopup.Control.InitSlotDisable.SetActive(false);
			
			// The selected tab is read at completion time, not taken from when OnLongDown built
			// the list.
			field.ShortcutsRegistPopup.Control.InitSlotButton.Handler = new NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup.TouchPetEquipItem((byte)field.Suit.Control.suit.PetGroup.SelectedTab);
			field.ShortcutsRegistPopup.Control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup.Close();
			// The row count is read now, so it includes the entries OnLongDown added only if
			// loading completed after that method returned.
			NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.CreateRegistList(
				field.ShortcutsRegistPopup.DicSlot.Count,
				new NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup.TouchPetEquipItem((byte)field.Suit.Control.suit.PetGroup.SelectedTab)
			);
			
			NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.SetShownListData();
		}
		
		/// <summary>
		/// Untyped overload: registers the loaded object with the field first, then runs the same
		/// setup as the typed overload plus fonts.
		/// </summary>
		private static void LoadCompleteShortcutsRegistPopup(
			UnityEngine.Object obj,
			NGameObject.NResource.IContext context)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			field.LoadCompleteUI(obj, context); 
			
			field.ShortcutsRegistPopup.Control.Enable(true);
			
			field.ShortcutsRegistPopup.Control.InitSlotButton.gameObject.SetActive(true);
			field.ShortcutsRegistPopup.Control.InitSlotDisable.SetActive(false);
			
			field.ShortcutsRegistPopup.Control.InitSlotButton.Handler = new NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup.TouchPetEquipItem((byte)field.Suit.Control.suit.PetGroup.SelectedTab);
			field.ShortcutsRegistPopup.Control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup.Close();
			NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.CreateRegistList(
				field.ShortcutsRegistPopup.DicSlot.Count,
				new NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup.TouchPetEquipItem((byte)field.Suit.Control.suit.PetGroup.SelectedTab)
			);
			
			NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.SetShownListData();

			// Fonts are applied last, after the list rows exist.
			Common.SetFont(field.ShortcutsRegistPopup.Control);
		}
	}
}
