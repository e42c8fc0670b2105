/*
 * Keeps the jewel combine screen in step with its base and two material slots, held on the field's
 * JewelCombine object. SetStackCountDic builds per-bag-slot counts net of what the slots hold.
 * PlusStackCount hands a jewel back when a slot empties, and RevertJewelCombineUI empties all
 * three slots and resets the result. SetResultItemAndCombineButton fills the result only once all
 * three slots are set, and RevertResultItemAndCombineButton undoes it. The confirm popup is loaded
 * asynchronously, filled in its completion callback and unloaded by CloseConfirmPopup; Send passes
 * the three item numbers on.
 */
namespace NGameProcess.NField.NFunction
{
	using System.Collections.Generic;
	using StackCount = NGameObject.NObject.NField.NControl.JewelCombine.JewelCombineStackCount;

	/// <summary>
	/// The jewel combine screen: the counts its bag shows, and the option text of a jewel.
	/// </summary>
	public static class JewelCombine
	{
		/// <summary>
		/// A jewel's option as "label + value", from its label row and number format.
		/// </summary>
		public static string GetOptionText(Logic.NTable.NSubFlyweight.Option option)
		{
			// Only the first pair the tree yields is used; an empty tree gives an empty string.
			foreach (KeyValuePair<string, string> pair in NGameProcess.NStatic.NFunction.Blessing.GetOptionTextTree(option))
			{
				return pair.Key + " + " + pair.Value;
			}
			return string.Empty;
		}

		/// <summary>
		/// The counts the bag shows, by bag slot: the stack less what the combine slots hold.
		/// </summary>
		public static void SetStackCountDic()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// With no combine screen or no bag, nothing is rebuilt and the previous dictionary
			// stays.
			if (null == field.JewelCombine || null == field.Bag)
				return;

			NGameObject.NObject.NField.NControl.JewelCombine combine = field.JewelCombine;
			// A new dictionary on each call, so bag slots no longer shown drop out instead of
			// keeping stale counts.
			combine.DicJewelCombineStackCount = new Dictionary<uint, StackCount>();
			foreach (KeyValuePair<uint, NGameObject.NObject.NStatic.NBag.Package.Item> pair in JewelTransform.GetShownItems(field))
			{
				StackCount stock = new StackCount();
				stock.itemNo = pair.Value.Handle;
				// Whatever CountHeld reports for each of the three slots is subtracted from the
				// bag stack; e.g. 1 for the base and 1 for a material turn a stack of 5 into 3.
				stock.StackCount = pair.Value.StackCount
					- JewelTransform.CountHeld(stock.itemNo, combine.BaseSlotItem)
					- JewelTransform.CountHeld(stock.itemNo, combine.MaterialSlot1Item)
					- JewelTransform.CountHeld(stock.itemNo, combine.MaterialSlot2Item);
				// PlusStackCount looks entries up by (uint)slot.Item.Index, so these keys must
				// match that index for the count to come back.
				combine.DicJewelCombineStackCount[pair.Key] = stock;
			}
		}

		/// <summary>
		/// The combine button shows its basic (not pressable) face.
		/// </summary>
		public static void SetJewelCombineButtonBasicEnable()
		{
			var button = NGameObject.NObject.Static.Instance.Field.JewelCombine.Control.JewelCombineButton;
			button.Basic.SetActive(true);
			button.Active.SetActive(false);
		}

		/// <summary>
		/// A slot was emptied: the result and the cost are blanked and the button goes basic.
		/// </summary>
		public static void RevertResultItemAndCombineButton()
		{
			NGameObject.NControl.JewelCombine control = NGameObject.NObject.Static.Instance.Field.JewelCombine.Control;
			control.JewelCombineResultItemSprite.SetSprite("blank64", false);
			control.JewelCombineResultItemLabel.SetText(string.Empty, false);
			control.JewelCombineResultOptionLabel.SetText(string.Empty, false);
			control.JewelCombineResultRateLabel.SetText(string.Empty, false);
			control.JewelCombineResultNoneItemSpriteObject.SetActive(true);
			control.Metho.SetText(0, false);
			SetJewelCombineButtonBasicEnable();
		}

		/// <summary>
		/// With the base and both materials in their slots, the combine's result, its rate and its
		/// money are shown and the combine button becomes active (RevertResultItemAndCombineButton
		/// undoes it).
		/// </summary>
		public static void SetResultItemAndCombineButton()
		{
			NGameObject.NObject.NField.NControl.JewelCombine combine = NGameObject.NObject.Static.Instance.Field.JewelCombine;
			// Returns without changes while any slot is empty, so the view keeps whatever it
			// showed.
			if (null == combine.BaseSlotItem || null == combine.MaterialSlot1Item || null == combine.MaterialSlot2Item)
				return;
			// Result, rate and cost all come from the base jewel's combine row; the materials
			// don't change them.
			var combineInfo = combine.BaseSlotItem.Base.Flyweight.JewelCombine;
			if (combineInfo.Null || null == combineInfo.BaseJewelCode)
				return;
			NGameObject.NControl.JewelCombine control = combine.Control;
			// Icon and name come from the client-side item row paired with the result code; the
			// option text comes from the result jewel's own option.
			var clientFlyweight = combineInfo.BaseJewelCode.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			control.JewelCombineResultItemSprite.SetSprite(clientFlyweight.IconName, false);
			control.JewelCombineResultItemLabel.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(clientFlyweight.Language), false);
			control.JewelCombineResultOptionLabel.SetText(GetOptionText(combineInfo.BaseJewelCode.Jewel.OptionCode.Option), false);
			control.JewelCombineResultRateLabel.SetText(combineInfo.Rate + "%", false);
			control.JewelCombineResultNoneItemSpriteObject.SetActive(false);
			control.Metho.SetText(combineInfo.Cost, false);
			control.JewelCombineButton.Basic.SetActive(false);
			control.JewelCombineButton.Active.SetActive(true);
		}
		/// <summary>
		/// Gives the bag slot back the one jewel a combine slot took from it.
		/// </summary>
		public static void PlusStackCount(NGameObject.NControl.NTransactionSet.BagSlot slot, Logic.NFeature.Item item)
		{
			StackCount stock;
			var tree = NGameObject.NObject.Static.Instance.Field.JewelCombine.DicJewelCombineStackCount;
			// A missing slot, a dictionary not built yet, or an item with no entry leaves
			// everything unchanged.
			if (null == slot || null == tree || false == tree.TryGetValue((uint)slot.Item.Index, out stock))
				return;

			// One jewel per call, matching the single jewel each combine slot takes; the new count
			// goes to the bag slot's display.
			stock.StackCount++;
			NTransactionSet.NBag.JewelTransformBag.SetJewelSlot(slot, item, stock.StackCount);
		}

		/// <summary>
		/// Empties the base and both material slots, giving their jewels back to the bag.
		/// </summary>
		public static void RevertJewelCombineUI()
		{
			NGameObject.NObject.NField.NControl.JewelCombine combine = NGameObject.NObject.Static.Instance.Field.JewelCombine;
			NGameObject.NControl.JewelCombine control = combine.Control;
			// Each slot gives its jewel back before its view is blanked; the references are
			// cleared only after all three, since Empty still reads them.
			Empty(combine.BaseItemBagSlot, combine.BaseSlotItem, control.JewelSlotBaseButtonItemSprite, control.JewelSlotBaseButtonItemLabel, control.JewelSlotBaseButtonOptionLabel, control.JewelSlotBaseNoneItemSpriteObject, control.JewelSlotBaseXObject);
			Empty(combine.Material1ItemBagSlot, combine.MaterialSlot1Item, control.JewelSlotMaterial1ButtonItemSprite, control.JewelSlotMaterial1ButtonItemLabel, control.JewelSlotMaterial1ButtonOptionLabel, control.JewelSlotMaterial1NoneItemSpriteObject, control.JewelSlotMaterial1XObject);
			Empty(combine.Material2ItemBagSlot, combine.MaterialSlot2Item, control.JewelSlotMaterial2ButtonItemSprite, control.JewelSlotMaterial2ButtonItemLabel, control.JewelSlotMaterial2ButtonOptionLabel, control.JewelSlotMaterial2NoneItemSpriteObject, control.JewelSlotMaterial2XObject);
			// With the references cleared, SetResultItemAndCombineButton returns early until all
			// three slots are filled again.
			combine.BaseItemBagSlot = combine.Material1ItemBagSlot = combine.Material2ItemBagSlot = null;
			combine.BaseSlotItem = combine.MaterialSlot1Item = combine.MaterialSlot2Item = null;
			RevertResultItemAndCombineButton();
		}

		/// <summary>
		/// The bag count is restored before the view is blanked; a null item means the slot was
		/// already empty, and the count is left alone.
		/// </summary>
		private static void Empty(NGameObject.NControl.NTransactionSet.BagSlot slot, Logic.NFeature.Item item, UIBase.NComponent.CUISprite sprite, UIBase.NComponent.CUIText label, UIBase.NComponent.CUIText option, UnityEngine.GameObject noneItem, UnityEngine.GameObject x)
		{
			if (null != item)
				PlusStackCount(slot, item);
			sprite.SetSprite("blank64", false);
			label.SetText(string.Empty, false);
			option.SetText(string.Empty, false);
			noneItem.SetActive(true);
			x.SetActive(false);
		}

		/// <summary>
		/// Asks to combine the three jewels: the popup shows them, the rate and the cost.
		/// </summary>
		public static void OpenConfirmPopup()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// Only one popup at a time: the field is set as soon as loading starts, so a second
			// call during loading or after it does nothing.
			if (null != field.JewelCombineConfirmPopup)
				return;

			field.JewelCombineConfirmPopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.JewelCombineConfirmPopup>.Load(LoadCompleteConfirmPopup);
		}

		private static void LoadCompleteConfirmPopup(NGameObject.NObject.NField.NControl.JewelCombineConfirmPopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// The callback must belong to the popup that OpenConfirmPopup stored on the field.
			Swift.Infra.Trace.Assert(objectControl == field.JewelCombineConfirmPopup);

			NGameObject.NObject.NField.NControl.JewelCombine combine = field.JewelCombine;
			NGameObject.NControl.JewelCombineConfirmPopup control = objectControl.Control;
			control.JewelCombineConfirmButton.Handler = new NHandler.NControl.NJewelCombine.JewelConfirmPopupConfirm();
			control.JewelCombineCancelButton.Handler = new NHandler.NControl.NJewelCombine.JewelConfirmPopupCancel();
			control.JewelCombineXButton.Handler = new NHandler.NControl.NJewelCombine.JewelConfirmPopupCancel();

			// Needs all three slots filled, as Show reads each item without a null check.
			Show(combine.BaseSlotItem, control.JewelCombineConfirmBaseSprite, control.JewelCombineConfirmBaseItemLabel, control.JewelCombineConfirmBaseOptionLabel);
			Show(combine.MaterialSlot1Item, control.JewelCombineConfirmMaterial1Sprite, control.JewelCombineConfirmMaterial1ItemLabel, control.JewelCombineConfirmMaterial1OptionLabel);
			Show(combine.MaterialSlot2Item, control.JewelCombineConfirmMaterial2Sprite, control.JewelCombineConfirmMaterial2ItemLabel, control.JewelCombineConfirmMaterial2OptionLabel);
			// Rate and cost come from the same base jewel row as the result panel, so the popup
			// agrees with it.
			var combineInfo = combine.BaseSlotItem.Base.Flyweight.JewelCombine;
			control.JewelCombineConfirmResultRateLabel.SetText(combineInfo.Rate + "%", false);
			control.Metho.SetText(combineInfo.Cost, false);
			// Enabled only after its handlers and texts are set.
			control.Enable(true);
		}

		internal static void Show(Logic.NFeature.Item item, UIBase.NComponent.CUISprite sprite, UIBase.NComponent.CUIText label, UIBase.NComponent.CUIText option)
		{
			// The client-side row paired with the item's table row supplies icon and name; the
			// option text comes from the jewel's option.
			var clientFlyweight = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			sprite.SetSprite(clientFlyweight.IconName, false);
			label.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(clientFlyweight.Language), false);
			option.SetText(GetOptionText(item.Base.Flyweight.Jewel.OptionCode.Option), false);
		}

		public static void CloseConfirmPopup()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.JewelCombineConfirmPopup)
				return;

			// Clearing the field after unloading lets OpenConfirmPopup load a new popup.
			NResource.NUI.Loader<NGameObject.NObject.NField.NControl.JewelCombineConfirmPopup>.Unload(field.JewelCombineConfirmPopup);
			field.JewelCombineConfirmPopup = null;
		}

		/// <summary>
		/// Sends the base jewel and the two materials to be combined.
		/// </summary>
		public static void Send()
		{
			NGameObject.NObject.NField.NControl.JewelCombine combine = NGameObject.NObject.Static.Instance.Field.JewelCombine;
			// Sends only the three item numbers; the bag counts and the slot views are not touched
			// here.
			Logic.NPerform.NGame.NItem.QA_UseJewelCombine.Send(combine.BaseSlotItem.Base.ItemNo, combine.MaterialSlot1Item.Base.ItemNo, combine.MaterialSlot2Item.Base.ItemNo);
		}
	}
}
