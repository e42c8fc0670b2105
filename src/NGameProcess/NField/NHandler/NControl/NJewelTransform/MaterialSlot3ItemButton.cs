namespace NGameProcess.NField.NHandler.NControl.NJewelTransform {
public class MaterialSlot3ItemButton : NBase.NObject.IHandler
{
	public void OnDown() {}

	public void OnLongDown() {}

    public void OnHover()	 {}

	/// <summary>
	/// Empties transform material slot 3. It follows the same rules as slot 1, checked against
	/// slots 1 and 2.
	/// </summary>
	public void OnUp()	 
    {
		var field = NGameObject.NObject.Static.Instance.Field;
		
		var materialItem = field.JewelTransform.MaterialSlot3Item;
        var materialSlot = field.JewelTransform.Material3ItemBagSlot;

		if (null != materialItem) { // 놓인 아이템이 있는 경우.
            if ((null != field.JewelTransform.MaterialSlot1Item) && (null != field.JewelTransform.MaterialSlot2Item)) { // 슬롯1, 2번에 아이템이 놓여있는 경우.
                if ((field.JewelTransform.MaterialSlot1Item.Base.ItemNo != materialItem.Base.ItemNo)  && (field.JewelTransform.MaterialSlot2Item.Base.ItemNo != materialItem.Base.ItemNo)) { // 슬롯3번 말고 다른게 놓여있는 슬롯의 아이템번호가 슬롯3번 아이템번호와 다른경우.
                    materialSlot.SelectMark.SetActive(false); // 보석칸 3번보석재료슬롯 선택마크 비활성화.
                }
            }
            else if ((null != field.JewelTransform.MaterialSlot1Item) && (null == field.JewelTransform.MaterialSlot2Item)) { // 슬롯1번에만 아이템이 놓여있는 경우.
                if (field.JewelTransform.MaterialSlot1Item.Base.ItemNo != materialItem.Base.ItemNo) { // 슬롯3번 말고 다른게 놓여있는 슬롯의 아이템번호가 슬롯3번 아이템번호와 다른경우.
                    materialSlot.SelectMark.SetActive(false); // 보석칸 3번보석재료슬롯 선택마크 비활성화.
                }
            }
            else if ((null == field.JewelTransform.MaterialSlot1Item) && (null != field.JewelTransform.MaterialSlot2Item)) { // 슬롯3번을 제외한 나머지중 하나에 아이템이 놓여있는 경우.
                if (field.JewelTransform.MaterialSlot2Item.Base.ItemNo != materialItem.Base.ItemNo) { // 슬롯3번 말고 다른게 놓여있는 슬롯의 아이템번호가 슬롯3번 아이템번호와 다른경우.
                    materialSlot.SelectMark.SetActive(false); // 보석칸 3번보석재료슬롯 선택마크 비활성화.
                }
            }
            else {
                NGameProcess.NField.NFunction.JewelTransform.RevertJewelTransform();
            }
			
            materialSlot.ImpossibleMarkBlack.SetActive(false); // 불가 표시 검은색 비활성화.

            // The stack count is restored from the slot before the references are nulled below.
            NGameProcess.NField.NFunction.JewelTransform.RevertTransformButtonAndMetho();
            NGameProcess.NField.NFunction.JewelTransform.PlusStackCount(materialSlot, materialItem);
            field.JewelTransform.Control.JewelSlotMaterial3ButtonItemSprite.SetSprite("blank64", false);
            field.JewelTransform.Control.JewelSlotMaterial3ButtonItemLabel.SetText(string.Empty, false);
            field.JewelTransform.Control.JewelSlotMaterial3ButtonOptionLabel.SetText(string.Empty, false);
            field.JewelTransform.Control.JewelSlotMaterial3NoneItemSpriteObject.SetActive(true);
            field.JewelTransform.Control.JewelSlotMaterial3XObject.SetActive(false);
            field.JewelTransform.Material3ItemBagSlot = null;
            field.JewelTransform.MaterialSlot3Item = null;
        }
	}
}
}
