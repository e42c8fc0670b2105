/*
 * Handles a tap on a pet registration slot by opening the shortcut registration popup for that
 * slot. OnUp creates the popup through the resource loader and fills its DicSlot with one entry
 * per pet item in the bag, followed by a shop entry. The load callback then hides the InitSlot
 * button and routes list touches to TouchPetItem with the stored slot index. The other three touch
 * events do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet
{
	public class PetRegist : NBase.NObject.IHandler
	{
		/// <summary>
		/// The deck slot a selected pet is registered into, passed on to TouchPetItem.
		/// </summary>
		private byte slotIndex;
		public PetRegist(byte slotIndex)
		{
			this.slotIndex = slotIndex;
		}
		#region IHandler 멤버

		public void OnDown()
		{
			//do nothing
		}

		public void OnLongDown()
		{
			//do nothing
		}

		public void OnHover()
		{
			//do nothing
		}

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// Returns while any popup is held by the field, so a second tap cannot replace one
			// that is open or loading.
			if (field.ShortcutsRegistPopup != null) return;
			field.ShortcutsRegistPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ShortcutsRegistPopup>.Load(LoadCompleteShortcutsRegistPopup);
			Dictionary<int, NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Slot> dicSlot = field.ShortcutsRegistPopup.DicSlot;
			dicSlot.Clear();
			foreach (KeyValuePair<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight, Logic.NFeature.NProperty.Bag.Sort> item in Logic.Static.Entity.User.Bag.SortTree)
			{
                if (item.Key.Pet.Null)
                    continue;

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
                    // Each pet item becomes its own slot, keyed in insertion order; the explicit
                    // cast matches the dictionary's Slot value type.
                    dicSlot.Add(dicSlot.Count, (NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Slot)slot);
                }
			}

			NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Pet shopSlot = new NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Pet();
			shopSlot.IsShopShortcut = true;
			// The shop entry comes last, at a key equal to the number of pet items listed.
			dicSlot.Add(dicSlot.Count, (NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Slot)shopSlot);

			field.ShortcutsRegistPopup.DicSlot = dicSlot;
		}

		private void LoadCompleteShortcutsRegistPopup(NGameObject.NObject.NField.NControl.ShortcutsRegistPopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.ShortcutsRegistPopup);
			field.ShortcutsRegistPopup.Control.Enable(false);

			// Unlike PetCall, no InitSlotButton handler is set; the button is hidden and
			// InitSlotDisable is shown instead.
			field.ShortcutsRegistPopup.Control.InitSlotButton.gameObject.SetActive(false);
			field.ShortcutsRegistPopup.Control.InitSlotDisable.SetActive(true);
			field.ShortcutsRegistPopup.Control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup.Close();
			NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.CreateRegistList(field.ShortcutsRegistPopup.DicSlot.Count, new NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup.TouchPetItem(slotIndex));
			NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.SetShownListData();
		}

		#endregion
	}
}
