/*
 * Starts equipping a pet item from the item info popup into a pet deck slot. OnUp checks the
 * player's class and level against the pet's table data, then loads the pet slot select popup and
 * records the item on it. CallbackLoadComplete, passed to the loader, closes the info popup and
 * fills the slot list from the user's PetDeck.SlotTree. Both methods share state through the field
 * object's ItemInfoPopup and PetSlotSelectPopup members.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip.NPet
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
		
		Logic.NFeature.Item feature = field.ItemInfoPopup.FocusItem;
		if (null == feature)
		{
			return;
		}
		
			string myJob = Logic.Static.Entity.User.Property.Player.Job.Class.Code;
            Logic.NTable.NFlyweight.NCharacter.Class.BinaryFlyweight jobClass = feature.Base.Flyweight.Pet.Class;
            // A null class on the pet's table entry means there is no class requirement; otherwise
            // the player's class code must match it exactly.
            if (null != jobClass && myJob != jobClass.Code)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Pet_BadClassCondition");
				return;
			}
			
			int myLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
            if (myLevel < feature.Base.Flyweight.Pet.Level)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Pet_BadLevelCondition");
				return;
			}
			
			// A select popup already stored on the field blocks a second load.
			if (null != field.PetSlotSelectPopup)
			{
				return;
			}
			
			field.PetSlotSelectPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PetSlotSelectPopup>.Load(
			    new NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PetSlotSelectPopup>.LoadSuccess(this.CallbackLoadComplete)
			);

			// The focus item is set after Load returns, on the popup stored in the field; the
			// callback asserts that the loaded control is this same stored popup.
			field.PetSlotSelectPopup.FocusItem = feature;

	}

	private void CallbackLoadComplete(NGameObject.NObject.NField.NControl.PetSlotSelectPopup objectControl)
	{
		NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

		Swift.Infra.Trace.Assert(objectControl == field.PetSlotSelectPopup);
		
		// Clears the focus before unloading the info popup and nulls the field afterwards, so
		// later null checks on field.ItemInfoPopup treat it as closed.
		field.ItemInfoPopup.FocusItem = null;
		NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
		field.ItemInfoPopup = null;
		
		field.PetSlotSelectPopup.Control.Enable(true);
		field.PetSlotSelectPopup.Control.SetType(NGameObject.NControl.PetSlotSelectPopup.EType.PetSelect);
		field.PetSlotSelectPopup.Control.PetSelect.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NPetSlotSelectPopup.Close();
		NGameObject.NControl.StackBackButton.Push(field.PetSlotSelectPopup.Control.PetSelect.CloseButton);

		// One SelectSlot handler serves every slot; each button's return key is set to its slot
		// index so the shared handler can tell the slots apart.
		NGameProcess.NField.NHandler.NControl.NPetSlotSelectPopup.SelectSlot select = new NGameProcess.NField.NHandler.NControl.NPetSlotSelectPopup.SelectSlot();
		foreach (NGameObject.NControl.NPetSlotSelectPopup.PetSelect.Slot slot in field.PetSlotSelectPopup.Control.PetSelect.ListSlot)
		{
			slot.Button.SetReturnKey(slot.Index);
			slot.Button.Handler = select;

			Logic.NFeature.NProperty.PetDeck.Slot ss = null;
			bool isFind = Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(slot.Index, out ss);
			
			// Slot indexes missing from SlotTree are empty deck slots and get state false;
			// occupied slots get state true and show their pet's icon.
			if (false == isFind)
			{// 펫이 없다
				slot.Button.SetState(false, true);
			}
			else
			{// 펫이 있다
				slot.Button.SetState(true, true);
				
				ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight pair = ss.item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
				slot.Icon.SetSpriteCustomSize(pair.IconName, 2);
			}
		}
	}
}
}
