/*
 * Moves the focused pet item out of the pet deck and into the bag. OnUp finds the deck slot
 * holding the item and refuses while that slot has a pet agent. Otherwise it sends the move
 * request with the slot index, then closes and unloads the item info popup.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip.NPet
{
// 버튼이 눌려졌을 때만 반응한다.
public class BtnUnEquip : NBase.NObject.IHandler 
{
	public BtnUnEquip() 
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
		// 착용 아이템 정보가 없으면 처리불가
		Logic.NFeature.Item item = NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.FocusItem;
		if (null == item)
		{
			return;
		}
		
		int slotIndex = -1;
		// Slots are matched by item reference; slotIndex stays -1 when the item is in no slot, and
		// the check below turns that into an early return.
		foreach (Logic.NFeature.NProperty.PetDeck.Slot slot in Logic.Static.Entity.User.PetDeck.SlotTree.Values)
		{
			if (slot.item == item)
			{
				slotIndex = slot.offset;
				break;
			}
		}
		if (0 > slotIndex)
		{
			return;
		}

		Logic.NFeature.NProperty.PetDeck.Slot petDeckSlot = null;
		// The slot's offset is used as the SlotTree key for this second lookup.
		bool isFind = Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue((byte)slotIndex, out petDeckSlot);
		if (isFind && null != petDeckSlot.petAgent)
		{
			NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Pet_CallAfterRescission");
			return;
		}

		// 착용해제 패킷 보낸다.
		Logic.NPerform.NGame.NItem.CQ_MoveFromPetDeckToBag.Send((byte)slotIndex);

		// 열었던 창을 지운다.
		NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.Control.Disable();
		NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.FocusItem = null;
		NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
		NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
		field.ItemInfoPopup = null;

	}
}
}
