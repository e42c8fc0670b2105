/*
 * Button handlers for the megaphone item registration popup, each reaching the popup through the
 * shared field object. Close unloads the popup and closes the keyboard. SelectItem and SelectTab
 * forward to the popup's function class. SelectItemInfo looks up its slot and opens the item info
 * popup for that slot's item.
 */
using UnityEngine;
using System.Collections.Generic;
using NGameObject.NObject;
using Swift.Infra;

namespace NGameProcess.NField.NHandler.NControl.NMegaphoneItemRegistPopup
{
    public class Close : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }

        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MegaphoneItemRegistPopup>.Unload(field.MegaphoneItemRegistPopup);
            NGameProcess.NStatic.Keyboard.Close();
        }
    }

    public class SelectItem : NBase.NObject.IHandler
    {
        public void OnDown()
        {

        }
        public void OnLongDown() { }
        public void OnHover() { }

        public void OnUp()
        {
            NGameProcess.NField.NFunction.NMegaphoneItemRegistPopup.MegaphoneItemRegistPopup.SelectItem();
        }
    }

    public class SelectItemInfo : NBase.NObject.IHandler
    {
        public SelectItemInfo(int Slot) { SlotIndex = Slot; }

        public void SetSlotIndex(int Slot) { SlotIndex = Slot; }

        /// <summary>
        /// Key into the popup's DicSlot. It is set at construction and can be changed later through
        /// SetSlotIndex, so one handler can be pointed at a different slot.
        /// </summary>
        int SlotIndex = 0;

        public void OnDown()
        {

        }
        public void OnLongDown() { }
        public void OnHover() { }

        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Dictionary<int, NGameObject.NObject.NField.NControl.MegaphoneItemRegistPopup.Slot> DicSlot = NGameObject.NObject.Static.Instance.Field.MegaphoneItemRegistPopup.DicSlot;

            NGameObject.NObject.NField.NControl.MegaphoneItemRegistPopup.Slot slotControl;
            bool res = DicSlot.TryGetValue(SlotIndex, out slotControl);

            // A slot index missing from DicSlot makes the press do nothing, and SelectedItemIndex
            // stays as it was.
            if (false == res)
                return;

            field.MegaphoneItemRegistPopup.SelectedItemIndex = SlotIndex;
            NField.NFunction.MegaphoneItemInfoPopup.Open(slotControl.LogicItem, true);
        }
    }

    public class SelectTab : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }

        public void OnUp()
        {
            // The pressed tab's key is read from UIBase's shared Temp.Key and cast through int to
            // ETab; the value is not range-checked here.
            NGameObject.NControl.MegaphoneItemRegistPopup.ETab tab = (NGameObject.NControl.MegaphoneItemRegistPopup.ETab)(int)UIBase.NComponent.Static.Instance.Temp.Key;
            NGameProcess.NField.NFunction.NMegaphoneItemRegistPopup.MegaphoneItemRegistPopup.SelectTab(tab);
        }
    }
}
