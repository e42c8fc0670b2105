namespace NGameProcess.NField.NFunction.NTransactionSet.NBag
{
	using NGameObject.NControl.NTransactionSet;
	using StackCount = NGameObject.NObject.NField.NControl.JewelCombine.JewelCombineStackCount;

	/// <summary>
	/// Bag beside the jewel combine: only jewels can be picked, each pick goes to the first empty
	/// slot (base, then the two materials) and takes one off the count the bag shows, as the slot
	/// buttons give it back.
	/// </summary>
	public class JewelCombineBag : ViewBag
	{
		public override void Close()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			UnloadWithBag(field.JewelCombine);
			field.JewelCombine = null;
		}

		public override void SetSlot(BagSlot slot, Logic.NFeature.Item item)
		{
			base.SetSlot(slot, item);
			StackCount stock = Search(slot);
			JewelTransformBag.SetJewelSlot(slot, item, (null == stock) ? -1 : stock.StackCount);
		}

		public override void SelectSlot(BagSlot BagSlot, Logic.NFeature.Item item)
		{
			StackCount stock = Search(BagSlot);
			if (null == item || item.Base.Flyweight.Jewel.Null || null == stock || 0 >= stock.StackCount)
			{
				return;
			}

			NGameObject.NObject.NField.NControl.JewelCombine combine = NGameObject.NObject.Static.Instance.Field.JewelCombine;
			NGameObject.NControl.JewelCombine control = combine.Control;
			if (null == combine.BaseSlotItem)
			{
				combine.BaseSlotItem = item;
				combine.BaseItemBagSlot = BagSlot;
				JewelTransformBag.Put(item, control.JewelSlotBaseButtonItemSprite, control.JewelSlotBaseButtonItemLabel, control.JewelSlotBaseButtonOptionLabel, control.JewelSlotBaseNoneItemSpriteObject, control.JewelSlotBaseXObject);
			}
			else if (null == combine.MaterialSlot1Item)
			{
				combine.MaterialSlot1Item = item;
				combine.Material1ItemBagSlot = BagSlot;
				JewelTransformBag.Put(item, control.JewelSlotMaterial1ButtonItemSprite, control.JewelSlotMaterial1ButtonItemLabel, control.JewelSlotMaterial1ButtonOptionLabel, control.JewelSlotMaterial1NoneItemSpriteObject, control.JewelSlotMaterial1XObject);
			}
			else if (null == combine.MaterialSlot2Item)
			{
				combine.MaterialSlot2Item = item;
				combine.Material2ItemBagSlot = BagSlot;
				JewelTransformBag.Put(item, control.JewelSlotMaterial2ButtonItemSprite, control.JewelSlotMaterial2ButtonItemLabel, control.JewelSlotMaterial2ButtonOptionLabel, control.JewelSlotMaterial2NoneItemSpriteObject, control.JewelSlotMaterial2XObject);
			}
			else
			{
				return;
			}

			stock.StackCount--;
			JewelTransformBag.SetJewelSlot(BagSlot, item, stock.StackCount);
			JewelCombine.SetResultItemAndCombineButton();
		}

		/// <summary>
		/// The counts are kept by the slot's place in the bag.
		/// </summary>
		private static StackCount Search(BagSlot slot)
		{
			StackCount stock;
			var tree = NGameObject.NObject.Static.Instance.Field.JewelCombine.DicJewelCombineStackCount;
			return (null != tree && tree.TryGetValue((uint)slot.Item.Index, out stock)) ? stock : null;
		}
	}
}
