namespace NGameProcess.NField.NFunction.NTransactionSet.NBag
{
	using NGameObject.NControl.NTransactionSet;
	using StackCount = NGameObject.NObject.NField.NControl.JewelTransform.JewelTransformStackCount;

	/// <summary>
	/// Bag beside the jewel transform: only jewels can be picked, each pick goes to the first
	/// empty of the three material slots and takes one off the count the bag shows, as the slot
	/// buttons give it back.
	/// </summary>
	public class JewelTransformBag : ViewBag
	{
		public override void Close()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			UnloadWithBag(field.JewelTransform);
			field.JewelTransform = null;
		}

		public override void SetSlot(BagSlot slot, Logic.NFeature.Item item)
		{
			base.SetSlot(slot, item);
			StackCount stock = Search(slot);
			SetJewelSlot(slot, item, (null == stock) ? -1 : stock.StackCount);
		}

		public override void SelectSlot(BagSlot BagSlot, Logic.NFeature.Item item)
		{
			StackCount stock = Search(BagSlot);
			if (null == item || item.Base.Flyweight.Jewel.Null || null == stock || 0 >= stock.StackCount)
			{
				return;
			}

			NGameObject.NObject.NField.NControl.JewelTransform transform = NGameObject.NObject.Static.Instance.Field.JewelTransform;
			NGameObject.NControl.JewelTrasnform control = transform.Control;
			if (null == transform.MaterialSlot1Item)
			{
				transform.MaterialSlot1Item = item;
				transform.Material1ItemBagSlot = BagSlot;
				Put(item, control.JewelSlotMaterial1ButtonItemSprite, control.JewelSlotMaterial1ButtonItemLabel, control.JewelSlotMaterial1ButtonOptionLabel, control.JewelSlotMaterial1NoneItemSpriteObject, control.JewelSlotMaterial1XObject);
			}
			else if (null == transform.MaterialSlot2Item)
			{
				transform.MaterialSlot2Item = item;
				transform.Material2ItemBagSlot = BagSlot;
				Put(item, control.JewelSlotMaterial2ButtonItemSprite, control.JewelSlotMaterial2ButtonItemLabel, control.JewelSlotMaterial2ButtonOptionLabel, control.JewelSlotMaterial2NoneItemSpriteObject, control.JewelSlotMaterial2XObject);
			}
			else if (null == transform.MaterialSlot3Item)
			{
				transform.MaterialSlot3Item = item;
				transform.Material3ItemBagSlot = BagSlot;
				Put(item, control.JewelSlotMaterial3ButtonItemSprite, control.JewelSlotMaterial3ButtonItemLabel, control.JewelSlotMaterial3ButtonOptionLabel, control.JewelSlotMaterial3NoneItemSpriteObject, control.JewelSlotMaterial3XObject);
			}
			else
			{
				return;
			}

			stock.StackCount--;
			SetJewelSlot(BagSlot, item, stock.StackCount);
			JewelTransform.SetTransformButtonAndMetho();
		}

		private static StackCount Search(BagSlot slot)
		{
			StackCount stock;
			var tree = NGameObject.NObject.Static.Instance.Field.JewelTransform.DicJewelTransformStackCount;
			return (null != tree && tree.TryGetValue((uint)slot.Item.Index, out stock)) ? stock : null;
		}

		/// <summary>
		/// A jewel shows what is left of it once picks are taken off (rest below 0: none taken),
		/// picked jewels are marked, and what can't be picked is marked black.
		/// </summary>
		internal static void SetJewelSlot(BagSlot slot, Logic.NFeature.Item item, int rest)
		{
			if (item.Base.Flyweight.Jewel.Null)
			{
				slot.ImpossibleMarkBlack.SetActive(true);
				return;
			}

			Common.SetAbilityJewelInfo(slot, item);
			if (0 > rest)
			{
				return;
			}
			slot.ItemCount.SetText(rest.ToString());
			slot.SelectMark.SetActive(rest < Logic.NFeature.Item.GetStackCount(item));
			slot.ImpossibleMarkBlack.SetActive(0 == rest);
		}

		/// <summary>
		/// A jewel slot of the screen shows the jewel's icon, name and option.
		/// </summary>
		internal static void Put(Logic.NFeature.Item item, UIBase.NComponent.CUISprite sprite, UIBase.NComponent.CUIText label, UIBase.NComponent.CUIText option, UnityEngine.GameObject noneItem, UnityEngine.GameObject x)
		{
			var clientFlyweight = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			sprite.SetSprite(clientFlyweight.IconName, false);
			label.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(clientFlyweight.Language), false);
			option.SetText(JewelCombine.GetOptionText(item.Base.Flyweight.Jewel.OptionCode.Option), false);
			noneItem.SetActive(false);
			x.SetActive(true);
		}
	}
}
