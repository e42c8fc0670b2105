namespace NGameProcess.NField.NHandler.NControl.NJewelTransform {
public class MaterialSlot1ItemButton : NBase.NObject.IHandler
{
	public void OnDown() {}

	public void OnLongDown() {}

    public void OnHover()	 {}

	/// <summary>
	/// Empties transform material slot 1 and restores its bag stack.
	/// </summary>
	public void OnUp()	 
    {
		var field = NGameObject.NObject.Static.Instance.Field;
		
		var materialItem = field.JewelTransform.MaterialSlot1Item;
        var materialSlot = field.JewelTransform.Material1ItemBagSlot;

		if (null != materialItem) {
            // The bag select mark stays on while slot 2 or slot 3 still holds the same item
            // number. It is turned off only when neither does.
            if ((null != field.JewelTransform.MaterialSlot2Item) && (null != field.JewelTransform.MaterialSlot3Item)) { // 슬롯2, 3번에 아이템이 놓여있는 경우.
                if ((field.JewelTransform.MaterialSlot2Item.Base.ItemNo != materialItem.Base.ItemNo) && (field.JewelTransform.MaterialSlot3Item.Base.ItemNo != materialItem.Base.ItemNo)) { // 슬롯1번 말고 다른게 놓여있는 슬롯의 아이템번호가 슬롯1번 아이템번호와 다른경우.
                    materialSlot.SelectMark.SetActive(false); // 보석칸 1번보석재료슬롯 선택마크 비활성화.
                }
            }
            else if ((null != field.JewelTransform.MaterialSlot2Item) && (null == field.JewelTransform.MaterialSlot3Item)) { // 슬롯2번에만 아이템이 놓여있는 경우.
                if (field.JewelTransform.MaterialSlot2Item.Base.ItemNo != materialItem.Base.ItemNo) { // 슬롯1번 말고 다른게 놓여있는 슬롯의 아이템번호가 슬롯1번 아이템번호와 다른경우.
                    materialSlot.SelectMark.SetActive(false); // 보석칸 1번보석재료슬롯 선택마크 비활성화.
                }
            }
            else if ((null == field.JewelTransform.MaterialSlot2Item) && (null != field.JewelTransform.MaterialSlot3Item)) { // 슬롯1번을 제외한 나머지중 하나에 아이템이 놓여있는 경우.
                if (field.JewelTransform.MaterialSlot3Item.Base.ItemNo != materialItem.Base.ItemNo) { // 슬롯1번 말고 다른게 놓여있는 슬롯의 아이템번호가 슬롯1번 아이템번호와 다른경우.
                    materialSlot.SelectMark.SetActive(false); // 보석칸 1번보석재료슬롯 선택마크 비활성화.
                }
            }
            else {
                NGameProcess.NField.NFunction.JewelTransform.RevertJewelTransform();
            }
			
            materialSlot.ImpossibleMarkBlack.SetActive(false); // 불가 표시 검은색 비활성화.

            // Restores the stack count before the slot visuals and references are cleared.
            NGameProcess.NField.NFunction.JewelTransform.RevertTransformButtonAndMetho();
            NGameProcess.NField.NFunction.JewelTransform.PlusStackCount(materialSlot, materialItem);
            field.JewelTransform.Control.JewelSlotMaterial1ButtonItemSprite.SetSprite("blank64", false);
            field.JewelTransform.Control.JewelSlotMaterial1ButtonItemLabel.SetText(string.Empty, false);
            field.JewelTransform.Control.JewelSlotMaterial1ButtonOptionLabel.SetText(string.Empty, false);
            field.JewelTransform.Control.JewelSlotMaterial1NoneItemSpriteObject.SetActive(true);
            field.JewelTransform.Control.JewelSlotMaterial1XObject.SetActive(false);
            // The references are cleared last, after everything that reads them has run.
            field.JewelTransform.Material1ItemBagSlot = null;
            field.JewelTransform.MaterialSlot1Item = null;
        }
	}
}
}
