/*
 * Drops pet equipment, either from the bag or from a pet in the deck. OnUp branches on the popup's
 * IsBagItem flag: a bag item fills the shared drop view in place, while equipment worn by the pet
 * on the selected suit tab loads a separate PetEquipDropPopup. LoadCompleteDropPopup runs when
 * that popup has loaded; it closes the info popup and wires the confirm and cancel buttons.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip.NPetEquip
{
public class BtnDrop : NBase.NObject.IHandler 
{
	private UIBase.NComponent.CUIButton btnDrop;
	public BtnDrop(UIBase.NComponent.CUIButton btnDrop)
	{
		this.btnDrop = btnDrop;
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
		NGameObject.NControl.NItemInfoPopup.EquipInfoPopupSet popup = NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.Control.PetEquipPopup;

		if (popup.IsBagItem)
		{
			Logic.NFeature.Item item = NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.FocusItem;
			if (null == item)
			{
				return;
			}
			
			NGameObject.NControl.ItemInfoPopup Control = NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.Control;
			
			if (false == Control.PetEquipPopup.DropButton.IsActive)
			{
				return;
			}
			
			// 버튼 바인딩 처리
			Control.SetType(NGameObject.NControl.ItemInfoPopup.EType.Drop);
			
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight pair = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			string iconSpriteName = pair.IconName;
			string languageName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(pair.Language);
			Control.DropPopup.ItemIcon.SetSpriteCustomSize(iconSpriteName, 2);
			Control.DropPopup.ItemName.SetText(languageName, false);
			Control.DropPopup.ItemCount.SetText(Logic.NFeature.Item.GetStackCount(item), false);
			// Unlike the pet drop handler, this handler always hides the grade widget.
			Control.DropPopup.ItemGrade.Disable();
		}
		else
		{
			NGameObject.NControl.NTransactionSet.Pet PetGroup = NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.PetGroup;
			// The pet group must be active in the Unity hierarchy, because its selected tab is
			// read as the deck slot index.
			if (false == PetGroup.gameObject.activeInHierarchy)
			{
				return;
			}
			
			// The selected tab number is cast to byte to look up the slot; tab 2 reads SlotTree
			// key 2.
			byte slotIndex = (byte)PetGroup.SelectedTab;
			Logic.NFeature.NProperty.PetDeck.Slot feature = null;
			bool isFind = Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(slotIndex, out feature);
			if (false == isFind)
			{
				return;
			}
			
			// 비어있다.
			if (null == feature.item.Pet.EquipItemFlyweight)
			{
				return;
			}
			
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// A drop popup already on the field stops a second load.
			if (null != field.PetEquipDropPopup)
			{
				return;
			}
			
			field.PetEquipDropPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PetEquipDropPopup>.Load(
			    new NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PetEquipDropPopup>.LoadSuccess(LoadCompleteDropPopup)
			);
			// Records on the loaded popup which deck slot's equipment it refers to.
			field.PetEquipDropPopup.PetSlotIndex = slotIndex;
		}
	}

	public void LoadCompleteDropPopup(NGameObject.NObject.NField.NControl.PetEquipDropPopup objectControl)
	{
		NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
		Swift.Infra.Trace.Assert(objectControl == field.PetEquipDropPopup);
		
		// Disables, clears, unloads and nulls the info popup before enabling the drop popup, so
		// only the drop popup stays open.
		field.ItemInfoPopup.Control.Disable();
		field.ItemInfoPopup.FocusItem = null;
		NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
		field.ItemInfoPopup = null;
		
		field.PetEquipDropPopup.Control.Enable(true);
		field.PetEquipDropPopup.Control.ConfirmButton.Handler = new NGameProcess.NField.NHandler.NControl.NPetEquipDropPopup.Confirm();
		field.PetEquipDropPopup.Control.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NPetEquipDropPopup.Cancel();
	}
}
}
