/*
 * Handles touches on one pet slot of the main interface, chosen by the slot index given at
 * construction. A tap toggles the pet: it dismisses a called pet, or it sends a call request after
 * checks on battler state, item expiry and blocking buffs. A long press opens the shortcut
 * registration popup, unless a pet is currently called from that slot. The popup lists every pet
 * item in the bag plus a trailing shop entry. Both paths first require Battler.IsEnable, and the
 * popup's load callback routes list touches to TouchPetItem for the same slot index.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet
{
	public class PetCall : NBase.NObject.IHandler
	{
		/// <summary>
		/// Deck slot key, used both to look up PetDeck.SlotTree and to index ListPetSlot in the
		/// main interface.
		/// </summary>
		byte slotIndex;

		public PetCall(byte index)
		{
			slotIndex = index;
		}

		#region IHandler 멤버

		public void OnDown()
		{
			// do nothing
		}

		public void OnLongDown()
		{
			if (!Logic.Static.Entity.User.Property.Battler.IsEnable)
			{
				return;
			}

			Logic.NFeature.NProperty.PetDeck.Slot deckSlot = null;
			bool ret = Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(slotIndex, out deckSlot);
			// A called pet (non-null petAgent) blocks re-registration: the Pet_CallAfterRescission
			// notice is shown instead and no popup opens.
			if (ret && deckSlot.petAgent != null)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Pet_CallAfterRescission");
				return;
			}

			NGameObject.NObject.Field field2 = NGameObject.NObject.Static.Instance.Field;
			if (field2.ShortcutsRegistPopup != null) return;
			field2.ShortcutsRegistPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ShortcutsRegistPopup>.Load(LoadCompleteShortcutsRegistPopup);
			Dictionary<int, NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Slot> dicSlot = field2.ShortcutsRegistPopup.DicSlot;
			dicSlot.Clear();
			foreach (KeyValuePair<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight, Logic.NFeature.NProperty.Bag.Sort> item in Logic.Static.Entity.User.Bag.SortTree)
			{
				// Only item types with pet data are listed.
				if (item.Key.Pet.Null) continue;

				ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight reference = item.Key.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
				foreach (Logic.NFeature.Item subItem in item.Value)
				{
					NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Pet slot = new NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Pet();
					slot.ItemNo = subItem.Base.ItemNo;
					slot.Flyweight = reference;
					slot.IsShopShortcut = false;
					if (subItem.Period != null)
					{
						slot.IsExpired = subItem.Period.IsExpire;
					}
					else
					{
						slot.IsExpired = false;
					}
					// No break here, unlike the potion lists: every pet item gets its own slot, so
					// two items of one type give two entries.
					dicSlot.Add(dicSlot.Count, slot);
				}
			}
			
			NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Pet shopSlot = new NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Pet();
			shopSlot.IsShopShortcut = true;
			// The shop entry is always added last. With three pet items it sits at key 3, and a
			// bag with no pets still yields this one entry.
			dicSlot.Add(dicSlot.Count, shopSlot);

			field2.ShortcutsRegistPopup.DicSlot = dicSlot;
		}

		private void LoadCompleteShortcutsRegistPopup(NGameObject.NObject.NField.NControl.ShortcutsRegistPopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// Checks that the loaded control is the popup the long press stored in the field.
			Swift.Infra.Trace.Assert(objectControl == field.ShortcutsRegistPopup);
			field.ShortcutsRegistPopup.Control.Enable(false);

			field.ShortcutsRegistPopup.Control.InitSlotButton.gameObject.SetActive(true);
			field.ShortcutsRegistPopup.Control.InitSlotDisable.SetActive(false);
			// Both the InitSlotButton and the list entries carry this slot's index, so any
			// selection applies to the same deck slot.
			field.ShortcutsRegistPopup.Control.InitSlotButton.Handler = new NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup.TouchPetItem(slotIndex);
			field.ShortcutsRegistPopup.Control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup.Close();
			NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.CreateRegistList(field.ShortcutsRegistPopup.DicSlot.Count, new NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup.TouchPetItem(slotIndex));
			NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.SetShownListData();
		}

		#endregion

		#region IField 멤버

		public void OnHover()
		{
			// do nothing
		}

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			bool isLongTouch = field.MainInterface.Control.ControlContainer.ListPetSlot[slotIndex].ActiveButton.LongDown;
			// Ends here after a long press so the release does not also toggle the pet.
			if (isLongTouch) return;

			if (!Logic.Static.Entity.User.Property.Battler.IsEnable)
			{
				return;
			}

			Logic.NFeature.NProperty.PetDeck.Slot petSlot;
			// TryGetValue leaves petSlot null when the index has no deck entry, and the next check
			// relies on that.
			Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(slotIndex, out petSlot);
			if (petSlot == null)
			{
				return;
			}

			// A pet that is already out is dismissed rather than called again, which makes the tap
			// a toggle.
			if (petSlot.petAgent != null)
			{
				Logic.NPerform.NGame.NItem.CQ_RescissionPet.Send(slotIndex);
				return;
			}

			// Items without a period never count as expired.
			if (petSlot.item.Period != null && petSlot.item.Period.IsExpire)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Pet_CantUseExpired");
				return;
			}

			Logic.NTable.NFlyweight.NBattle.Tag.BinaryFlyweight tag = petSlot.item.Base.Flyweight.Pet.DummyCode.Pet.PreventCallPetBuffTag;
			if (tag != null)
			{
				foreach (KeyValuePair<uint, Logic.NFeature.NResult.Buff> buff in Logic.Static.Entity.User.Property.BuffManager.Tree)
				{
					// Tags are compared by reference through object casts, so only the same tag
					// instance matches. Any one matching buff blocks the call.
					if ((object)buff.Value.Flyweight.Tag == (object)tag)
					{
						NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("CallPet_PreventCallPetBuffTag");
						return;
					}
				}
			}

			Logic.NPerform.NGame.NItem.CQ_CallPet.Send(slotIndex);
		}
		#endregion
	}
}
