namespace NGameProcess.NField.NFunction
{
	using System.Collections.Generic;
	using StackCount = NGameObject.NObject.NField.NControl.JewelTransform.JewelTransformStackCount;

	/// <summary>
	/// The jewel transform screen: the counts its bag shows.
	/// </summary>
	public static class JewelTransform
	{
		/// <summary>
		/// The counts the bag shows, by bag slot: the stack less what the material slots hold.
		/// </summary>
		public static void SetStackCountDic()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.JewelTransform || null == field.Bag)
				return;

			NGameObject.NObject.NField.NControl.JewelTransform transform = field.JewelTransform;
			transform.DicJewelTransformStackCount = new Dictionary<uint, StackCount>();
			foreach (KeyValuePair<uint, NGameObject.NObject.NStatic.NBag.Package.Item> pair in GetShownItems(field))
			{
				StackCount stock = new StackCount();
				stock.itemNo = pair.Value.Handle;
				stock.StackCount = pair.Value.StackCount
					- CountHeld(stock.itemNo, transform.MaterialSlot1Item)
					- CountHeld(stock.itemNo, transform.MaterialSlot2Item)
					- CountHeld(stock.itemNo, transform.MaterialSlot3Item);
				transform.DicJewelTransformStackCount[pair.Key] = stock;
			}
		}

		// The items of the bag tab shown, by slot, as the bag lays them out.
		internal static Dictionary<uint, NGameObject.NObject.NStatic.NBag.Package.Item> GetShownItems(NGameObject.NObject.Field field)
		{
			string tabName = field.Bag.SelectedBagTabCode;
			var packageInfo = Logic.NTable.NFlyweight.NItem.Package.Static.Instance.Container.Search(tabName) as Logic.NTable.NFlyweight.NItem.Package.Flyweight;
			NGameObject.NObject.NStatic.NBag.Place place = NGameObject.NObject.Static.Instance.Global.Bag.Search(packageInfo.Place.Flyweight);
			return place.TotalPackage.DicItem;
		}

		internal static int CountHeld(ulong itemNo, Logic.NFeature.Item held)
		{
			return (null != held && held.Base.ItemNo == itemNo) ? 1 : 0;
		}

		/// <summary>
		/// The transform button shows its basic (not pressable) face.
		/// </summary>
		public static void SetJewelTransformButtonBasicEnable()
		{
			var button = NGameObject.NObject.Static.Instance.Field.JewelTransform.Control.JewelTransformButton;
			button.Basic.SetActive(true);
			button.Active.SetActive(false);
		}

		/// <summary>
		/// A slot was emptied: the cost goes back to 0 and the button basic.
		/// </summary>
		public static void RevertTransformButtonAndMetho()
		{
			NGameObject.NObject.Static.Instance.Field.JewelTransform.Control.Metho.SetText(0, false);
			SetJewelTransformButtonBasicEnable();
		}

		/// <summary>
		/// With the three materials in their slots, the cost of slot 1's grade is shown and the
		/// transform button becomes active (RevertTransformButtonAndMetho undoes it).
		/// </summary>
		public static void SetTransformButtonAndMetho()
		{
			NGameObject.NObject.NField.NControl.JewelTransform transform = NGameObject.NObject.Static.Instance.Field.JewelTransform;
			if (null == transform.MaterialSlot1Item || null == transform.MaterialSlot2Item || null == transform.MaterialSlot3Item)
				return;
			var grade = transform.MaterialSlot1Item.Base.Flyweight.Jewel.Grade;
			if (null == grade || grade.JewelTransform.Null)
				return;
			var control = transform.Control;
			control.Metho.SetText(grade.JewelTransform.Cost.Value, false);
			control.JewelTransformButton.Basic.SetActive(false);
			control.JewelTransformButton.Active.SetActive(true);
		}

		/// <summary>
		/// The last jewel leaves the screen: no bag slot stays marked as in use.
		/// </summary>
		public static void RevertJewelTransform()
		{
			NGameObject.NObject.NField.NControl.JewelTransform transform = NGameObject.NObject.Static.Instance.Field.JewelTransform;
			foreach (NGameObject.NControl.NTransactionSet.BagSlot slot in new[] { transform.Material1ItemBagSlot, transform.Material2ItemBagSlot, transform.Material3ItemBagSlot })
			{
				if (null != slot)
					slot.SelectMark.SetActive(false);
			}
			RevertTransformButtonAndMetho();
		}

		/// <summary>
		/// Gives the bag slot back the one jewel a material slot took from it.
		/// </summary>
		public static void PlusStackCount(NGameObject.NControl.NTransactionSet.BagSlot slot, Logic.NFeature.Item item)
		{
			StackCount stock;
			var tree = NGameObject.NObject.Static.Instance.Field.JewelTransform.DicJewelTransformStackCount;
			if (null == slot || null == tree || false == tree.TryGetValue((uint)slot.Item.Index, out stock))
				return;

			stock.StackCount++;
			NTransactionSet.NBag.JewelTransformBag.SetJewelSlot(slot, item, stock.StackCount);
		}

		/// <summary>
		/// Asks to transform the three jewels: the popup shows them and the cost of slot 1's grade.
		/// </summary>
		public static void OpenConfirmPopup()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null != field.JewelTransformConfirmPopup)
				return;

			field.JewelTransformConfirmPopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.JewelTransformConfirmPopup>.Load(LoadCompleteConfirmPopup);
		}

		private static void LoadCompleteConfirmPopup(NGameObject.NObject.NField.NControl.JewelTransformConfirmPopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.JewelTransformConfirmPopup);

			NGameObject.NObject.NField.NControl.JewelTransform transform = field.JewelTransform;
			NGameObject.NControl.JewelTransformConfirmPopup control = objectControl.Control;
			control.JewelTransformConfirmButton.Handler = new NHandler.NControl.NJewelTransform.JewelTransformConfirmPopupConfirm();
			control.JewelTransformCancelButton.Handler = new NHandler.NControl.NJewelTransform.JewelTransformConfirmPopupCancel();
			control.JewelTransformXButton.Handler = new NHandler.NControl.NJewelTransform.JewelTransformConfirmPopupCancel();

			JewelCombine.Show(transform.MaterialSlot1Item, control.JewelTransformConfirmMaterial1Sprite, control.JewelTransformConfirmMaterial1ItemLabel, control.JewelTransformConfirmMaterial1OptionLabel);
			JewelCombine.Show(transform.MaterialSlot2Item, control.JewelTransformConfirmMaterial2Sprite, control.JewelTransformConfirmMaterial2ItemLabel, control.JewelTransformConfirmMaterial2OptionLabel);
			JewelCombine.Show(transform.MaterialSlot3Item, control.JewelTransformConfirmMaterial3Sprite, control.JewelTransformConfirmMaterial3ItemLabel, control.JewelTransformConfirmMaterial3OptionLabel);
			control.Metho.SetText(transform.MaterialSlot1Item.Base.Flyweight.Jewel.Grade.JewelTransform.Cost.Value, false);
			control.Enable(true);
		}

		public static void CloseConfirmPopup()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.JewelTransformConfirmPopup)
				return;

			NResource.NUI.Loader<NGameObject.NObject.NField.NControl.JewelTransformConfirmPopup>.Unload(field.JewelTransformConfirmPopup);
			field.JewelTransformConfirmPopup = null;
		}

		/// <summary>
		/// Sends the three material jewels to be transformed.
		/// </summary>
		public static void Send()
		{
			NGameObject.NObject.NField.NControl.JewelTransform transform = NGameObject.NObject.Static.Instance.Field.JewelTransform;
			Logic.NPerform.NGame.NItem.QA_UseJewelTransform.Send(transform.MaterialSlot1Item.Base.ItemNo, transform.MaterialSlot2Item.Base.ItemNo, transform.MaterialSlot3Item.Base.ItemNo);
		}
	}
}
