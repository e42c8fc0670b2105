/*
 * Builds the list of one bag tab's items and hands the item picked from it to the megaphone item
 * popup. SelectTab fills the popup object's DicSlot with keys 0 to count-1 in bag order and sizes
 * the UI list to that count. The list then calls CallbackScroll for each row, and each row finds
 * its slot under its own index. SelectItem and SelectItemInfoPopup look up SelectedItemIndex in
 * DicSlot and copy that slot into the megaphone item's SelItem. They then unload this popup and
 * null its Field slot, so the popup must be opened again before any of these run.
 */
using ETab = NGameObject.NControl.MegaphoneItemRegistPopup.ETab;
using Slot = NGameObject.NObject.NField.NControl.MegaphoneItemRegistPopup.Slot;

namespace NGameProcess.NField.NFunction.NMegaphoneItemRegistPopup
{
    /// <summary>
    /// Picks the bag item a megaphone message shows: the popup lists the items of one bag tab,
    /// and the one picked, from its row or from its info popup, goes to the megaphone item popup.
    /// </summary>
    public static class MegaphoneItemRegistPopup
    {
        public static void Open()
        {
            var objectControl = NGameObject.NObject.Static.Instance.Field.MegaphoneItemRegistPopup;
            ETab tab = NGameObject.NObject.NField.NControl.MegaphoneItemRegistPopup.defaultTab;
            // The tab control is switched before the list is rebuilt, so the tab shown and the
            // items listed always agree.
            objectControl.Control.Tab.Change((int)tab);
            SelectTab(tab);
        }

        /// <summary>
        /// The tab's items in bag order; a tab's code is the code of its bag package.
        /// </summary>
        public static void SelectTab(ETab tab)
        {
            var objectControl = NGameObject.NObject.Static.Instance.Field.MegaphoneItemRegistPopup;
            objectControl.selectTab = tab;
            // The enum name is compared with each item's package code, so a tab lists items only
            // when its name matches a package code exactly.
            objectControl.SelectedBagTabCode = tab.ToString();
            // Clearing first restarts the keys at 0 and drops the previous tab's slots; without
            // it, Add would throw on a key that is already present.
            objectControl.DicSlot.Clear();

            int index = 0;
            foreach (Logic.NFeature.Item item in Logic.Static.Entity.User.Bag.ItemTree.Values)
            {
                if (objectControl.SelectedBagTabCode != item.Base.Flyweight.Package.Code.Value)
                    continue;

                Slot slot = new Slot();
                slot.ItemNo = item.Base.ItemNo;
                slot.StackCount = Logic.NFeature.Item.GetStackCount(item);
                // An item with no Period is never marked expired.
                slot.IsExpired = null != item.Period && item.Period.IsExpire;
                slot.Flyweight = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                slot.LogicItem = item;
                slot.slotType = tab;
                // The index advances only for kept items, so the keys stay dense: bag items of
                // packages A, B, A on tab A get keys 0 and 1.
                objectControl.DicSlot.Add(index++, slot);
            }
            objectControl.TabIeItemCount = index;

            UIBase.NComponent.CUIList list = objectControl.Control.ItemList;
            // The list is emptied, given its callback, and then created with exactly one row per
            // slot, so every row index from 0 to index-1 has a slot.
            list.RemoveAll();
            list.SetCallback(CallbackScroll);
            list.CreateList(index);
        }

        private static void CallbackScroll(UIBase.NObject.NList.UIListItem item, int index)
        {
            var row = item.GetComponent<NGameObject.NControl.NMegaphoneItemRegistPopup.RegistListItem>();
            Slot slot;
            // A row whose index has no slot is blanked rather than left showing an earlier item.
            if (false == NGameObject.NObject.Static.Instance.Field.MegaphoneItemRegistPopup.DicSlot.TryGetValue(index, out slot))
            {
                row.Clear();
                return;
            }

            row.Icon.SetSprite(slot.Flyweight.IconName, false);
            row.Name.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(slot.Flyweight.Language));
            // The count is shown only for stacks above 1, so a count of 1 or 0 leaves the text
            // empty.
            row.ItemCount.SetText(1 < slot.StackCount ? slot.StackCount.ToString() : string.Empty);
            row.ExpiredMark.SetActive(slot.IsExpired);
            row.SlotButton.Handler = new NHandler.NControl.NMegaphoneItemRegistPopup.SelectItem();
            // The info button carries the row index. The slot button carries none and finds its
            // row through Temp.Key in SelectItem.
            row.InfoButton.Handler = new NHandler.NControl.NMegaphoneItemRegistPopup.SelectItemInfo(index);
        }

        /// <summary>
        /// The row pressed is the item picked.
        /// </summary>
        public static void SelectItem()
        {
            var objectControl = NGameObject.NObject.Static.Instance.Field.MegaphoneItemRegistPopup;
            // If Temp.Key is not a list item with an Item, SelectedItemIndex keeps its earlier
            // value, and the slot at that index is picked.
            var row = UIBase.NComponent.Static.Instance.Temp.Key as UIBase.NObject.ListItem;
            if (null != row && null != row.Item)
                objectControl.SelectedItemIndex = row.Item.Index;
            SelectItemInfoPopup();
        }

        /// <summary>
        /// The item whose info popup was open is picked: the megaphone item popup shows it and
        /// this popup closes.
        /// </summary>
        public static void SelectItemInfoPopup()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            var objectControl = field.MegaphoneItemRegistPopup;
            Slot slot;
            // Nothing changes when the popup is gone or the index has no slot.
            if (null == objectControl || false == objectControl.DicSlot.TryGetValue(objectControl.SelectedItemIndex, out slot))
                return;

            // A new SelectItem is filled field by field from the slot, so SelItem does not point
            // at the slot object itself.
            var selectItem = new NGameObject.NObject.NField.NControl.MegaphoneItem.SelectItem();
            selectItem.ItemNo = slot.ItemNo;
            selectItem.StackCount = slot.StackCount;
            selectItem.Flyweight = slot.Flyweight;
            selectItem.LogicItem = slot.LogicItem;
            selectItem.IsExpired = slot.IsExpired;
            selectItem.slotType = slot.slotType;
            field.MegaphoneItem.SelItem = selectItem;

            NGameObject.NControl.MegaphoneItem control = field.MegaphoneItem.Control;
            control.Icon.SetSprite(slot.Flyweight.IconName, false);
            control.ExpiredMark.gameObject.SetActive(slot.IsExpired);

            // The slot has already been read before the unload, and nulling the field lets the
            // popup be loaded again.
            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MegaphoneItemRegistPopup>.Unload(objectControl);
            field.MegaphoneItemRegistPopup = null;
        }
    }
}
