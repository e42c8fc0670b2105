/*
 * Tapping material slot 2 mirrors slot 1. It returns the placed jewel's stack count, resets the
 * slot's sprite, labels and marks, and empties both slot fields. Nothing happens when the slot
 * holds no item.
 */
namespace NGameProcess.NField.NHandler.NControl.NJewelCombine {
public class MaterialSlot2ItemButton : NBase.NObject.IHandler
{
	public void OnDown() {}

	public void OnLongDown() {}

    public void OnHover()	 {}

	public void OnUp()	 
    {
		var field = NGameObject.NObject.Static.Instance.Field;
		
		var materialItem = field.JewelCombine.MaterialSlot2Item;
		var materialSlot = field.JewelCombine.Material2ItemBagSlot;

		if (null != materialItem) { // 놓인 아이템이 있는 경우.
			// The select mark is dropped only when neither the base slot nor material slot 1 holds
			// the same ItemNo. If, say, slot 1 and slot 2 both hold item 7, the mark stays on for
			// the remaining copy.
			if (null != field.JewelCombine.BaseSlotItem) {
				if (null != field.JewelCombine.MaterialSlot1Item) {
					if ((field.JewelCombine.BaseSlotItem.Base.ItemNo != materialItem.Base.ItemNo) && (field.JewelCombine.MaterialSlot1Item.Base.ItemNo != materialItem.Base.ItemNo)) {
						materialSlot.SelectMark.SetActive(false);
					}
				}
				else {
					if (field.JewelCombine.BaseSlotItem.Base.ItemNo != materialItem.Base.ItemNo) {
						materialSlot.SelectMark.SetActive(false);
					}
				}
			}
			
            materialSlot.ImpossibleMarkBlack.SetActive(false); // 불가 표시 검은색 비활성화.

            // The combine result and button are reset before the slot is emptied, so a half-filled
            // recipe never keeps showing a result.
            NGameProcess.NField.NFunction.JewelCombine.RevertResultItemAndCombineButton();
            NGameProcess.NField.NFunction.JewelCombine.PlusStackCount(materialSlot, materialItem);
            field.JewelCombine.Control.JewelSlotMaterial2ButtonItemSprite.SetSprite("blank64", false);
            field.JewelCombine.Control.JewelSlotMaterial2ButtonItemLabel.SetText(string.Empty, false);
            field.JewelCombine.Control.JewelSlotMaterial2ButtonOptionLabel.SetText(string.Empty, false);
            field.JewelCombine.Control.JewelSlotMaterial2NoneItemSpriteObject.SetActive(true);
            field.JewelCombine.Control.JewelSlotMaterial2XObject.SetActive(false);
            // Nulling the bag slot and the item together keeps them paired. A later tap sees an
            // empty slot and does nothing.
            field.JewelCombine.Material2ItemBagSlot = null;
            field.JewelCombine.MaterialSlot2Item = null;
        }
	}
}
}
