/*
 * Starts equipping a pet equipment item onto a pet in the deck. OnUp loads the pet slot select
 * popup unless one already exists and records the focused item on it. CallbackLoadComplete then
 * closes the item info popup, shows the select popup in EquipSelect mode and fills each slot set
 * from PetDeck.SlotTree. The FocusItem stored by OnUp is read back in the callback to mark which
 * pets accept the item.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip.NPetEquip
{
public class BtnEquip : NBase.NObject.IHandler 
{
	public BtnEquip()
	{
	}
	
	/* @Delegate NBase.NObject.IHandler.OnDown */
	public void OnDown()
	{
	}

	/* @Delegate NBase.NObject.IHandler.OnLongDown */
	public void OnLongDown()
	{
	}

	/* @Delegate NBase.NObject.IHandler.OnHover */
	public void OnHover()
	{
	}

	/* @Delegate NBase.NObject.IHandler.OnUp */
	public void OnUp()
	{
		NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
		
		Logic.NFeature.Item item = field.ItemInfoPopup.FocusItem;
		if (null == item)
		{
			return;
		}
		
		if (null != field.PetSlotSelectPopup)
		{
			return;
		}
		
		field.PetSlotSelectPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PetSlotSelectPopup>.Load(
		    new NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PetSlotSelectPopup>.LoadSuccess(this.CallbackLoadComplete)
		);
		field.PetSlotSelectPopup.FocusItem = item;
	}
	
	private void CallbackLoadComplete(NGameObject.NObject.NField.NControl.PetSlotSelectPopup objectControl)
	{
		NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
		
		Swift.Infra.Trace.Assert(objectControl == field.PetSlotSelectPopup);
		
		field.ItemInfoPopup.FocusItem = null;
		NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
		field.ItemInfoPopup = null;
		
		field.PetSlotSelectPopup.Control.Enable(true);
		field.PetSlotSelectPopup.Control.SetType(NGameObject.NControl.PetSlotSelectPopup.EType.EquipSelect);
		field.PetSlotSelectPopup.Control.EquipSelect.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NPetSlotSelectPopup.Close();
		NGameObject.NControl.StackBackButton.Push(field.PetSlotSelectPopup.Control.EquipSelect.CloseButton);

		// One SelectEquipSlot handler is shared; only occupied slots receive it, with the slot
		// index as the button's return key.
		NGameProcess.NField.NHandler.NControl.NPetSlotSelectPopup.SelectEquipSlot select = new NGameProcess.NField.NHandler.NControl.NPetSlotSelectPopup.SelectEquipSlot();
		foreach (NGameObject.NControl.NPetSlotSelectPopup.EquipSelect.SlotSet slotSet in field.PetSlotSelectPopup.Control.EquipSelect.ListSlotSet)
		{
			Logic.NFeature.NProperty.PetDeck.Slot ss = null;
			bool isFind = Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(slotSet.Index, out ss);
			
			// An empty deck slot shows both covers and hides the plus marker; its equip button is
			// not given the select handler.
			if (false == isFind)
			{
				// 펫이 없다
				slotSet.PetButton.SetState(false, true);
				slotSet.PetCover.SetActive(true);
				slotSet.EquipButton.SetState(true, true);
				slotSet.EquipCover.SetActive(true);
			    slotSet.EquipPlusObj.SetActive(false);
			}
			else
			{
				// 펫이 있다
				slotSet.EquipButton.SetReturnKey(slotSet.Index);
				slotSet.EquipButton.Handler = select;
				slotSet.PetCover.SetActive(false);
				slotSet.EquipCover.SetActive(false);
			    // The plus marker starts hidden and is shown below only when the equipment fits
			    // this pet.
			    slotSet.EquipPlusObj.SetActive(false);
				
				slotSet.PetButton.SetState(true, true);
				
					// The pet's equip code, read through its DummyCode entry, is looked up in the
					// focused item's EquipCodeTree; a match means this pet can wear the item, and
					// a null code leaves the marker hidden.
					Logic.NTable.NFlyweight.NItem.PetEquipCode.BinaryFlyweight petEquipCode = ss.item.Base.Flyweight.Pet.DummyCode.Pet.EquipCode;
					if (null != petEquipCode)
			        {
				        if(field.PetSlotSelectPopup.FocusItem.Base.Flyweight.PetEquip.EquipCodeTree.ContainsKey(petEquipCode))
			            {
			                slotSet.EquipPlusObj.SetActive(true);
			            }
			        }
					ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight pair = ss.item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
					slotSet.PetIcon.SetSpriteCustomSize(pair.IconName, 2);

				// 펫에 장착 된 것이 없다
				if (null == ss.item.Pet.EquipItemFlyweight)
				{
					// When the pet wears nothing, the loop skips the equip icon and leaves the pet
					// icon as already set.
					continue;
				}

				// 표시
				ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight pair2 = ss.item.Pet.EquipItemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
				// A pet that already wears equipment shows that item's icon on its equip button.
				slotSet.EquipButton.SetState(true, true);
				slotSet.EquipIcon.SetSpriteCustomSize(pair2.IconName, 2);
				
			}
		}
	}
}
}
