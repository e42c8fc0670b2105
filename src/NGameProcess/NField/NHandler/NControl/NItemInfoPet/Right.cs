/*
 * Moves the pet comparison to the pet in the deck slot after the compared one, wrapping to the
 * first slot.
 */
using Logic.NFeature;
using Logic.NFeature.NProperty;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NBase.NObject;
using NGameProcess.NField.NFunction.NUI;
using UnityEngine;
using NGameObject.NControl;
using Swift.Infra;

namespace NGameProcess.NField.NHandler.NControl.NItemInfoPet
{
	public class Right : IHandler
	{
		public Right()
		{
		}

		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Item focusItem = field.ItemInfoPopup.PetFocusItem;
			Item comparedItem = field.ItemInfoPopup.PetComparedItem;

			bool nextTime = false;
			Item nextItem = null;
			// Once the compared item is seen, the next entry's item is taken. Example: with A, B
			// and C and B compared, C is taken; with C compared nothing follows, so the first
			// slot's A is used.
			foreach (System.Collections.Generic.KeyValuePair<byte, Logic.NFeature.NProperty.PetDeck.Slot> slotPair in Logic.Static.Entity.User.PetDeck.SlotTree)
			{
				if (nextTime == true)
				{
					nextItem = slotPair.Value.item;
					break;
				}
				else
				{
					if (comparedItem == slotPair.Value.item)
					{
						nextTime = true;
					}
				}
			}
			if (nextItem != null)
			{
				NGameProcess.NField.NFunction.NUI.NItemInfoPopup.PetInfo.ShowBagItemComparedInfo(focusItem, nextItem);
				return;
			}

			// Only the first entry is taken, and the result stays null when the slot tree is
			// empty.
			Item firstItem = null;
			foreach (System.Collections.Generic.KeyValuePair<byte, Logic.NFeature.NProperty.PetDeck.Slot> slotPair in Logic.Static.Entity.User.PetDeck.SlotTree)
			{
				firstItem = slotPair.Value.item;
				break;
			}

			NGameProcess.NField.NFunction.NUI.NItemInfoPopup.PetInfo.ShowBagItemComparedInfo(focusItem, firstItem);
		}
	}
}
