/*
 * Handles touches on the MP potion slot's inactive button, which is used when no usable item is
 * registered. Both a tap and a long press lead to ShowShortcutsRegistList. That method opens the
 * registration popup and fills its DicSlot with one slot per mana-giving potion or elixir type in
 * the bag, using the same filtering as the active-slot handler. Its load callbacks differ by
 * hiding InitSlotButton and showing InitSlotDisable, so the popup gives no InitSlot action, only
 * the item list and close button.
 */
using System;
using System.Collections.Generic;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet
{
	public class MpPotionEmpty : NBase.NObject.IHandler
	{
		#region IHandler 멤버

		public void OnDown()
		{
		}

		public void OnLongDown()
		{
			ShowShortcutsRegistList();
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			UIBase.NComponent.CUIButton button = field.MainInterface.Control.ControlContainer.MPPotionSlot.InActiveButton;
			// Skipped after a long press, since OnLongDown has already asked for the popup.
			if (button.LongDown) return;

			// Unlike the active slot, a tap has nothing to use, so it only opens the popup.
			ShowShortcutsRegistList();
		}

		#endregion

		#region IField 멤버

		private void ShowShortcutsRegistList()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// Returns while a popup is already stored in the field, so repeated touches do not
			// load a second one.
			if (field.ShortcutsRegistPopup != null) return;
			field.ShortcutsRegistPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ShortcutsRegistPopup>.Load(LoadCompleteShortcutsRegistPopup);
			Dictionary<int, NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Slot> dicSlot = field.ShortcutsRegistPopup.DicSlot;
			dicSlot.Clear();
			foreach (KeyValuePair<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight, Logic.NFeature.NProperty.Bag.Sort> item in Logic.Static.Entity.User.Bag.SortTree)
			{
				bool potionElixir = false;
				int manaValue = 0;
				if (!item.Key.Potion.Null)
				{
					potionElixir = true;
					manaValue = item.Key.Potion.Mana;
				}
				if (!item.Key.Elixir.Null)
				{
					potionElixir = true;
					manaValue = item.Key.Elixir.ManaPercent;
				}

				if (!potionElixir) continue;
				// Items with a zero mana value are excluded; elixirs are judged by ManaPercent and
				// potions by Mana, with the elixir value winning if both exist.
				if (manaValue == 0) continue;

				ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight reference = item.Key.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
				foreach (Logic.NFeature.Item subItem in item.Value)
				{
					NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Slot slot = new NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Slot();
					slot.ItemNo = subItem.Base.ItemNo;
					slot.Flyweight = reference;
					slot.StackCount = item.Value.StackCount;
					if (subItem.Period != null)
					{
						slot.IsExpired = subItem.Period.IsExpire;
					}
					else
					{
						slot.IsExpired = false;
					}
					// One slot per item type: the break stops after the group's first item, and
					// keys run 0, 1, 2 in insertion order.
					dicSlot.Add(dicSlot.Count, slot);
					break;
				}
			}

			field.ShortcutsRegistPopup.DicSlot = dicSlot;
			NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.SortOrder();
		}

		private static void LoadCompleteShortcutsRegistPopup(NGameObject.NObject.NField.NControl.ShortcutsRegistPopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.ShortcutsRegistPopup);
			field.ShortcutsRegistPopup.Control.Enable(false);

			// The InitSlotButton is hidden and given no handler, with InitSlotDisable shown in its
			// place.
			field.ShortcutsRegistPopup.Control.InitSlotButton.gameObject.SetActive(false);
			field.ShortcutsRegistPopup.Control.InitSlotDisable.SetActive(true);

			field.ShortcutsRegistPopup.Control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup.Close();
			NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.CreateRegistList(field.ShortcutsRegistPopup.DicSlot.Count, new NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup.TouchPotionItem(1));
			NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.SetShownListData();
		}


		/// <summary>
		/// Overload that passes the raw load result to field.LoadCompleteUI before the same setup,
		/// then applies fonts through Common.SetFont.
		/// </summary>
		private static void LoadCompleteShortcutsRegistPopup(UnityEngine.Object obj, NGameObject.NResource.IContext context)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			field.LoadCompleteUI(obj, context);
			field.ShortcutsRegistPopup.Control.Enable(false);

			field.ShortcutsRegistPopup.Control.InitSlotButton.gameObject.SetActive(false);
			field.ShortcutsRegistPopup.Control.InitSlotDisable.SetActive(true);

			field.ShortcutsRegistPopup.Control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup.Close();
			NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.CreateRegistList(field.ShortcutsRegistPopup.DicSlot.Count, new NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup.TouchPotionItem(1));
			NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.SetShownListData();
			Common.SetFont(field.ShortcutsRegistPopup.Control);
		}

		#endregion
	}
}
