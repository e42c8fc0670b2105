/*
 * Routes taps and long presses on the pet deck panel's buttons to popups, choosing the action by
 * the BtnIndex given at construction. Each action first asks PetSet for the current deck slot and
 * stops if the lookup fails. It then opens either an info popup or a shortcut-registration popup,
 * depending on whether that slot already holds the pet, accessory, buff or potion.
 */
using static Logic.NFeature.NProperty.PetDeck;
using NGameObject.NObject;
using NGameObject.NResource.NUI;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NResource.NUI;
using Swift.Infra;

namespace NGameProcess.NField.NHandler.NControl.NTransactionSetPet
{
	/// <summary>
	/// 펫 장착가방UI ButtonHandler
	/// </summary>
	public class PetBtnSet : NBase.NObject.IHandler
	{
		/// <summary>
		/// Selects the action in OnUp and OnLongDown: 0 pet, 1 accessory, 2 and 3 the two skill
		/// buffs, 4 buff potion, 5 fever. Any other value makes both do nothing.
		/// </summary>
		public int BtnIndex;
		public int BtnSubIndex;
		public PetBtnSet(int index)
		{
			BtnIndex = index;
		}
		public PetBtnSet(int index, int subIndex)
		{
			BtnIndex = index;
			BtnSubIndex = subIndex;
		}

		public void OnDown(){}
		/// <summary>
		/// Only the accessory button (index 1) reacts to a long press; every other index ignores
		/// it.
		/// </summary>
		public void OnLongDown(){
			switch(BtnIndex){
			case(1):
				OnLongDown_Acc();
				break;
			}
		}
		public void OnHover(){}
		public void OnUp()
		{
			switch(BtnIndex)
			{
			case(0):
				OnUp_Pet();
				break;
			case(1):
				OnUp_Acc();
				break;
			case(2):
				OnUp_Buff_1();
				break;
			case(3):
				OnUp_Buff_2();
				break;
			case(4):
				OnUp_Buff_Item();
				break;
			case(5):
				OnUp_Fever();
				break;
			}
		}

		/// <summary>
		/// 펫 버튼 터치시
		/// </summary>
		public void OnUp_Pet(){
			Slot slot;
			byte tabType = 0;
			// Uses getPetDeckSlot_Pet rather than getPetDeckSlot. A successful lookup may still
			// give a null slot, which is treated as an empty deck entry and opens the registration
			// popup.
			if(!PetSet.getPetDeckSlot_Pet(out slot, out tabType)){
				return;
			}
			
			if(slot == null){
				PetSet.ShortcutsRegistPopup_Open_Pet();
				return;
			}
			// A slot that exists but has no petAgent falls through, and no popup opens.
			if(slot.petAgent != null){
				OnUp_PetInfo();
				return;
			}
		}
		/// <summary>
		/// 펫 팝업 열기
		/// </summary>
		public void OnUp_PetInfo(){
			PetSet.InfoPopup_Open_Pet();
		}

		/// <summary>
		/// 펫 악세사리 버튼 터치시
		/// </summary>
		public void OnUp_Acc(){
			Slot slot;
			byte tabType = 0;
			if(!PetSet.getPetDeckSlot(out slot, out tabType)){
				return;
			}
			
			// With an accessory equipped, a tap shows its info. Otherwise the registration popup
			// opens with false, the same call a long press makes with true.
			if(slot.item.Pet.EquipItemFlyweight != null){
				OnUp_AccInfo();
			}
			else{
				PetSet.ShortcutsRegistPopup_Open_PetEquip(false);
			}
		}
		/// <summary>
		/// 펫 악세사리 팝업 열기
		/// </summary>
		public void OnUp_AccInfo(){
			PetSet.InfoPopup_Open_PetEquip();
		}
		/// <summary>
		/// 펫 악세사리 버튼 롱터치시
		/// </summary>
		public void OnLongDown_Acc(){
			Slot slot;
			byte tabType = 0;
			if(!PetSet.getPetDeckSlot(out slot, out tabType)){
				return;
			}
			
			// A long press on an empty accessory slot does nothing.
			if(slot.item.Pet.EquipItemFlyweight != null){
				PetSet.ShortcutsRegistPopup_Open_PetEquip(true);
			}
		}
		
		/// <summary>
		/// 펫1 스킬버튼 터치시
		/// </summary>
		public void OnUp_Buff_1(){
			Slot slot;
			byte tabType = 0;
			if(!PetSet.getPetDeckSlot(out slot, out tabType)){
				return;
			}
			
			if(slot.BuffSkill != null){
				// The first argument tells the popup whether a buff is already set. The second
				// picks the skill slot: 0 here, and 1 in OnUp_Buff_2, which checks SetBuffSkill
				// instead of BuffSkill.
				PetSet.ShortcutsRegistPopup_Open_Buff(true, 0);
			}
			else{
				PetSet.ShortcutsRegistPopup_Open_Buff(false, 0);
			}
		}
		
		/// <summary>
		/// 펫2 스킬 버튼 터치시
		/// </summary>
		public void OnUp_Buff_2(){
			Slot slot;
			byte tabType = 0;
			if(!PetSet.getPetDeckSlot(out slot, out tabType)){
				return;
			}
			
			if(slot.SetBuffSkill != null){
				PetSet.ShortcutsRegistPopup_Open_Buff(true, 1);
			}
			else{
				PetSet.ShortcutsRegistPopup_Open_Buff(false, 1);
			}
		}
		
		/// <summary>
		/// 펫 물약아이템 버튼 터치시
		/// </summary>
		public void OnUp_Buff_Item(){
			Slot slot;
			byte tabType = 0;
			if(!PetSet.getPetDeckSlot(out slot, out tabType)){
				return;
			}

			if(slot.BuffPotion != null){
				PetSet.ShortcutsRegistPopup_Open_BuffItem(true);
			}
			else{
				PetSet.ShortcutsRegistPopup_Open_BuffItem(false);
			}
		}
		
		public void OnUp_Fever(){
			Slot slot;
			byte tabType = 0;
			if(!PetSet.getPetDeckSlot(out slot, out tabType)){
				return;
			}

			// Passes the slot's fever unlock state straight to the popup as its flag.
			if(slot.IsUnlockFeverBuff){
				PetSet.ShortcutsRegistPopup_Open_Fever(true);
			}
			else{
				PetSet.ShortcutsRegistPopup_Open_Fever(false);
			}
		}
	}
}
