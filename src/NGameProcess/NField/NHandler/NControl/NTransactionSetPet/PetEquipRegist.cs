/*
 * Builds and opens the shortcut-registration popup listing the bag's pet accessories that the pet
 * in the selected tab can wear. OnUp looks up that tab's deck slot, starts loading the popup into
 * Field.ShortcutsRegistPopup, and fills its DicSlot right away. A load-complete callback then
 * enables the popup and hides the reset-slot button. It also builds the list from DicSlot's count,
 * giving each row a TouchPetEquipItem handler for the selected tab.
 */
using Logic.NBranch;
using static Logic.NFeature.NProperty.Bag;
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
	public class PetEquipRegist : NBase.NObject.IHandler
	{
		public void OnDown()
		{
		}
		public void OnLongDown()
		{
		}
		public void OnHover()
		{
		}
		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			byte selectedSlotIndex = (byte)field.Suit.Control.suit.PetGroup.SelectedTab;
			Logic.NFeature.NProperty.PetDeck.Slot petDeckSlot = null;
			// No deck slot for the selected tab means no pet to equip for, so nothing opens.
			if(!Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(selectedSlotIndex, out petDeckSlot)){
				return;
			}
			
			// 단축등록UI load
			if(field.ShortcutsRegistPopup != null){
				return;
			}
			
			field.ShortcutsRegistPopup = Loader<ShortcutsRegistPopup>.Load(LoadCompleteShortcutsRegistPopup);
			
			// The list is filled after Load returns, so the completion callback sees the full
			// count only if it runs after this method finishes.
			System.Collections.Generic.Dictionary<int, ShortcutsRegistPopup.Slot> dicSlot = field.ShortcutsRegistPopup.DicSlot;
			dicSlot.Clear();
			foreach(System.Collections.Generic.KeyValuePair<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight, Sort> entry in Logic.Static.Entity.User.Bag.SortTree)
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
				
				// Depends only on the selected pet, not on the item being checked. A pet with no
				// equip code lists no accessories at all.
				Logic.NTable.NFlyweight.NItem.PetEquipCode.BinaryFlyweight petEquipCode = petDeckSlot.item.Base.Flyweight.Pet.DummyCode.Pet.EquipCode;
				if(petEquipCode == null || !entry.Key.PetEquip.EquipCodeTree.ContainsKey(petEquipCode)){
					continue;
				}
				
				ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight flyweight = entry.Key.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
				
				// Every owned copy of a matching item type gets its own row, and all of them share
				// the same flyweight.
				foreach(Logic.NFeature.Item itemInfo in entry.Value)
				{
					ShortcutsRegistPopup.Slot slot = new ShortcutsRegistPopup.Slot();
					slot.ItemNo = itemInfo.Base.ItemNo;
					slot.Flyweight = flyweight;
					
					// 기간제 종료여부
					if(itemInfo.Period != null){
						slot.IsExpired = itemInfo.Period.IsExpire;
					}
					else{
						slot.IsExpired = false;
					}
					
					// Keys are consecutive from 0 in insertion order; with three matching items
					// they are 0, 1 and 2.
					dicSlot.Add(dicSlot.Count, slot);
				}
			}
			field.ShortcutsRegistPopup.DicSlot = dicSlot;
		}
		
		private static void LoadCompleteShortcutsRegistPopup(ShortcutsRegistPopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			// The popup handed to the callback must be the one stored on the field.
			Trace.Assert(objectControl == field.ShortcutsRegistPopup);
			
			field.ShortcutsRegistPopup.Control.Enable(true);
			
			// 초기화버튼 숨김
			field.ShortcutsRegistPopup.Control.InitSlotButton.gameObject.SetActive(false);
			// Shows the disabled placeholder in place of the hidden reset button; PetEquipSlot's
			// callbacks do the reverse.
			field.ShortcutsRegistPopup.Control.InitSlotDisable.SetActive(true);
			
			field.ShortcutsRegistPopup.Control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup.Close();
			// The tab is read again here, at load completion, rather than taken from the moment
			// OnUp ran.
			NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.CreateRegistList(
				field.ShortcutsRegistPopup.DicSlot.Count,
				new NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup.TouchPetEquipItem((byte)field.Suit.Control.suit.PetGroup.SelectedTab)
			);
			
			NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.SetShownListData();
		}
		
		private static void LoadCompleteShortcutsRegistPopup(
			UnityEngine.Object obj,
			NGameObject.NResource.IContext context)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			// This overload first hands the loaded object to the field. It then does the same
			// setup as the typed overload and also applies fonts.
			field.LoadCompleteUI(obj, context); 
			
			field.ShortcutsRegistPopup.Control.Enable(true);
			
			// 초기화버튼 숨김
			field.ShortcutsRegistPopup.Control.InitSlotButton.gameObject.SetActive(false);
			field.ShortcutsRegistPopup.Control.InitSlotDisable.SetActive(true);
			
			field.ShortcutsRegistPopup.Control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup.Close();
			NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.CreateRegistList(
				field.ShortcutsRegistPopup.DicSlot.Count,
				new NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup.TouchPetEquipItem((byte)field.Suit.Control.suit.PetGroup.SelectedTab)
			);
			
			NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.SetShownListData();

			Common.SetFont(field.ShortcutsRegistPopup.Control);
		}
	}
}
