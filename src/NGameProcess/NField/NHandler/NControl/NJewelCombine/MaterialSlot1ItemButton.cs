/*
 * Tapping material slot 1 takes its jewel back out. It clears the bag slot's marks, returns the
 * stack count through PlusStackCount, blanks the slot's sprite and labels, and nulls both slot
 * fields. A tap on an empty slot does nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NJewelCombine {
public class MaterialSlot1ItemButton : NBase.NObject.IHandler
{
	public void OnDown() {}

	public void OnLongDown() {}

    public void OnHover()	 {}

	public void OnUp()	 
    {
		var field = NGameObject.NObject.Static.Instance.Field;
		
		var materialItem = field.JewelCombine.MaterialSlot1Item;
		var materialSlot = field.JewelCombine.Material1ItemBagSlot;

		if (null != materialItem) {
			// The bag slot's select mark is cleared only when neither the base slot nor material
			// slot 2 shows the same ItemNo. For example, if the base slot and slot 1 both hold
			// item 7, the mark stays on.
			if (null != field.JewelCombine.BaseSlotItem) {
				if (null != field.JewelCombine.MaterialSlot2Item) {
					if ((field.JewelCombine.BaseSlotItem.Base.ItemNo != materialItem.Base.ItemNo) && (field.JewelCombine.MaterialSlot2Item.Base.ItemNo != materialItem.Base.ItemNo)) {
						materialSlot.SelectMark.SetActive(false);
					}
				}
				else {
					if (field.JewelCombine.BaseSlotItem.Base.ItemNo != materialItem.Base.ItemNo) {
						materialSlot.SelectMark.SetActive(false);
					}
				}
			}
			
            // The black impossible mark is always cleared, even when the select mark stays on.
            materialSlot.ImpossibleMarkBlack.SetActive(false);

            // The result item and combine button are reverted before the slot's own visuals are
            // reset.
            NGameProcess.NField.NFunction.JewelCombine.RevertResultItemAndCombineButton();
            NGameProcess.NField.NFunction.JewelCombine.PlusStackCount(materialSlot, materialItem);
            field.JewelCombine.Control.JewelSlotMaterial1ButtonItemSprite.SetSprite("blank64", false);
            field.JewelCombine.Control.JewelSlotMaterial1ButtonItemLabel.SetText(string.Empty, false);
            field.JewelCombine.Control.JewelSlotMaterial1ButtonOptionLabel.SetText(string.Empty, false);
            field.JewelCombine.Control.JewelSlotMaterial1NoneItemSpriteObject.SetActive(true);
            field.JewelCombine.Control.JewelSlotMaterial1XObject.SetActive(false);
            // Clearing both fields last marks the slot as empty, so a repeated tap falls through
            // the null check.
            field.JewelCombine.Material1ItemBagSlot = null;
            field.JewelCombine.MaterialSlot1Item = null;
        }
	}
}
}
