/*
 * Drives the candidate list of the shortcut registration popup from the popup's slot dictionary.
 * Sorting rekeys that dictionary into display order, and building the list makes one row per entry
 * and shows either the list or the empty set for the popup's slot type. Hooking the index callback
 * fills each recycled row for whatever index it scrolls to. Rows read their slot by key, so
 * re-sorting after rows are filled leaves shown rows out of step until they are filled again.
 * Every entry point does nothing while the popup or its control is missing.
 */
namespace NGameProcess.NField.NFunction.NUI
{
    using System.Collections.Generic;
    using Slot = NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Slot;

    /// <summary>
    /// The candidate list of the shortcut registration popup. The entries are the popup's DicSlot,
    /// keyed 0..n-1 in the order shown; the list recycles its rows, so each row is filled for the
    /// index it shows.
    /// </summary>
    public static class ShortcutsRegistPopup
    {
        /// <summary>
        /// Returns null when there is no field or no popup on it.
        /// </summary>
        private static NGameObject.NObject.NField.NControl.ShortcutsRegistPopup GetPopup()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.ShortcutsRegistPopup)
                return null;
            return field.ShortcutsRegistPopup;
        }

        /// <summary>
        /// Orders the entries: the clear entry first, then usable before expired ones, then by item;
        /// the keys are numbered again from 0.
        /// </summary>
        public static void SortOrder()
        {
            var popup = GetPopup();
            if (null == popup)
                return;

            // The Values and Keys of one unchanged Dictionary enumerate in the same order, so
            // pairing them by position keeps each slot with its own key.
            List<Slot> slots = new List<Slot>(popup.DicSlot.Values);
            List<int> order = new List<int>(popup.DicSlot.Keys);
            // Keys keep their insertion order as the last tie break.
            List<KeyValuePair<int, Slot>> sorted = new List<KeyValuePair<int, Slot>>();
            for (int i = 0; i < slots.Count; ++i)
                sorted.Add(new KeyValuePair<int, Slot>(order[i], slots[i]));

            // Example: key 0 an expired item with index 5, key 1 the clear entry and key 2 a
            // usable item with index 9 sort as the clear entry, then the index-9 item, then the
            // expired one. An entry with no flyweight compares as index 0.
            sorted.Sort(delegate(KeyValuePair<int, Slot> a, KeyValuePair<int, Slot> b)
            {
                if (a.Value.IsClearSlot != b.Value.IsClearSlot)
                    return a.Value.IsClearSlot ? -1 : 1;
                if (a.Value.IsExpired != b.Value.IsExpired)
                    return a.Value.IsExpired ? 1 : -1;
                int indexA = (null != a.Value.Flyweight) ? a.Value.Flyweight.Index : 0;
                int indexB = (null != b.Value.Flyweight) ? b.Value.Flyweight.Index : 0;
                if (indexA != indexB)
                    return indexA.CompareTo(indexB);
                // List.Sort is not stable, so this final key comparison is what keeps equal
                // entries in a fixed order.
                return a.Key.CompareTo(b.Key);
            });

            Dictionary<int, Slot> dicSlot = new Dictionary<int, Slot>();
            foreach (KeyValuePair<int, Slot> pair in sorted)
                dicSlot.Add(dicSlot.Count, pair.Value);
            popup.DicSlot = dicSlot;
        }

        /// <summary>
        /// Builds count rows, each pressing into the handler; with no rows the empty set shows.
        /// </summary>
        public static void CreateRegistList(int count, NBase.NObject.IHandler handler)
        {
            var popup = GetPopup();
            if (null == popup || null == popup.Control)
                return;

            var control = popup.Control;
            // Old rows are removed before count new ones are made, and every row is linked to the
            // one handler.
            control.SelectList.RemoveAll();
            control.SelectList.CreateList(count);
            control.SelectList.Link(handler);

            bool empty = (0 == count);
            // Each slot type has its own list object and empty set, and only the pair for the
            // popup's type is toggled; unlisted types use the item pair. The pairs of other types
            // are left as they are.
            switch (popup.slotType)
            {
                case NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.SlotType.PetBuffSkill:
                    control.SkillRegistObject.SetActive(!empty);
                    control.SkillRegistEmptySet.SetActive(empty);
                    break;
                case NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.SlotType.BuffItem:
                    control.ItemBuffObject.SetActive(!empty);
                    control.ItemBuffEmptySet.SetActive(empty);
                    break;
                case NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.SlotType.FeverBuff:
                    control.FeverBuffObject.SetActive(!empty);
                    control.FeverBuffEmptySet.SetActive(empty);
                    break;
                default:
                    control.ItemObject.SetActive(!empty);
                    control.ItemEmptySet.SetActive(empty);
                    break;
            }
        }

        /// <summary>
        /// Fills the rows on screen and keeps filling the rows the list scrolls into view.
        /// </summary>
        public static void SetShownListData()
        {
            var popup = GetPopup();
            if (null == popup || null == popup.Control)
                return;

            var list = popup.Control.SelectList;
            // The callback refills rows whose index changes later, and the loop fills the rows
            // shown right now.
            list.SetCallback(OnChangeIndex);
            foreach (UIBase.NObject.NList.UIListItem item in list.DraggablePanel.ShownList)
                OnChangeIndex(item, item.Index);
        }

        private static void OnChangeIndex(UIBase.NObject.NList.UIListItem item, int index)
        {
            var popup = GetPopup();
            if (null == popup || null == item)
                return;

            var row = item.GetComponent<NGameObject.NControl.NShortcutsRegistPopup.RegistListItem>();
            Slot slot;
            // An index with no slot, or a row without the list item component, leaves the row as
            // it was.
            if (null == row || false == popup.DicSlot.TryGetValue(index, out slot))
                return;

            // These flags are set on every call, so a recycled row drops the state of the slot it
            // showed before.
            var petBuffSkill = slot as NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.PetBuffSkill;
            row.ItemSet.SetActive(null == petBuffSkill);
            row.PetBuffSkill.SetActive(null != petBuffSkill);
            row.FeverIcon.SetActive(NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.SlotType.FeverBuff == slot.slotType);
            row.ExpiredMark.SetActive(slot.IsExpired);

            var pet = slot as NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Pet;
            row.ShortcutCrystalShop.SetActive(null != pet && pet.IsShopShortcut);

            ClientLogic.Table.NFlyweight.NLanguage.Language.Static language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
            if (null != petBuffSkill)
            {
                // Pet buff skills show only the skill part, with the impossible mark when
                // RegistEnableSkill is false. Name, icon and count are not set for them.
                row.ImpossibleMark.SetActive(false == petBuffSkill.RegistEnableSkill);
                return;
            }

            row.ImpossibleMark.SetActive(false);
            // A slot without a flyweight gets a blank name and count, and its icon is left
            // unchanged.
            if (null == slot.Flyweight)
            {
                row.Name.SetText(string.Empty, false);
                row.StackCount.SetText(string.Empty, false);
                return;
            }
            row.Icon.SetSprite(slot.Flyweight.IconName);
            row.Name.SetText(language.GetMessage(slot.Flyweight.Language), false);
            // A single item shows no count.
            row.StackCount.SetText(1 < slot.StackCount ? slot.StackCount.ToString() : string.Empty, false);
        }

        public static void ClearRegistList()
        {
            var popup = GetPopup();
            if (null == popup || null == popup.Control)
                return;

            // Removes every row; the list objects and empty sets are not touched here.
            popup.Control.SelectList.RemoveAll();
        }
    }
}
