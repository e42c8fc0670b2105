/*
 * Shows the right button for Equip and EquipCash popups when the item's equip parts count exceeds
 * 1 and at least two suit slots hold equipment with its parts code. Draw rebuilds two lookup
 * tables from the player's suit slots and passes them with the item info to a BtnRight handler.
 */
using System;
using System.Collections.Generic;

using Logic;

using UnityEngine;

using NGameObject.NControl.NItemPopup;
using static NGameObject.NControl.NItemPopup.Types;

using Logic.NFeature;

namespace NGameProcess.NField.NFunction.NItemPopup.NButtonSet.NDraw
{
	public class Right : IDraw
	{
		public Right()
		{
		}

		/// <summary>
		/// Maps an item number to its offset, while ItemTree maps the offset back to the item; the
		/// same instances go to every handler created here and are cleared at the start of each
		/// Draw.
		/// </summary>
		private Dictionary<ulong, byte> OffsetTree = new Dictionary<ulong, byte>();
		private Dictionary<byte, Logic.NFeature.Item> ItemTree = new Dictionary<byte, Logic.NFeature.Item>();

		public bool Setting(PopupType popupType, Popup popup, bool enable)
		{
			popup.ButtonSet.BtnRight.gameObject.SetActive(false);

			if (NGameObject.NControl.NItemPopup.Types.PopupType.Equip != popupType && NGameObject.NControl.NItemPopup.Types.PopupType.EquipCash != popupType)
			{
				return false;
			}

			popup.ButtonSet.BtnRight.gameObject.SetActive(enable);

			return true;
		}

		public void Draw(PopupType popupType, Popup popup, NGameObject.NControl.NItemPopup.NData.Info info)
		{
			bool cel = Setting(popupType, popup, true);
			if (false == cel)
			{
				return;
			}

			OffsetTree.Clear();
			ItemTree.Clear();

			if (info.ItemFlyweight.Equip.Null)
			{
				Setting(popupType, popup, false);

				return;
			}

			if (info.ItemFlyweight.Equip.Parts.Count.Value <= 1)
			{
				Setting(popupType, popup, false);

				return;
			}

			string findedPartsCode = info.ItemFlyweight.Equip.Parts.Code.Value;
			byte offset = 0;
			foreach (Logic.NFeature.NProperty.Suit.Slot slot in Logic.Static.Entity.User.Property.Suit.SlotTree.Values)
			{
				if (slot.Item.Base.Flyweight.Equip.Null)
				{
					continue;
				}

				bool cel2 = findedPartsCode.Equals(slot.Item.Base.Flyweight.Equip.Parts.Code.Value);
				if (!cel2)
				{
					continue;
				}

				// Offsets run 0, 1, 2 in the order SlotTree yields matching slots; Add throws if
				// two matching slots carry the same ItemNo.
				OffsetTree.Add(slot.Item.Base.ItemNo, offset);
				ItemTree.Add(offset, slot.Item);

				offset++;
			}

			// Example: two matching slots leave offset at 2 and keep the button; one leaves it at
			// 1 and hides the button.
			if (offset <= 1)
			{
				Setting(popupType, popup, false);

				return;
			}

			popup.ButtonSet.BtnRight.Handler = new NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.BtnRight(info, OffsetTree, ItemTree);
		}
	}
}
