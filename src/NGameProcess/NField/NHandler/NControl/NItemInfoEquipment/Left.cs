/*
 * Steps the suit item info popup back to the previous worn item of the same equipment part,
 * wrapping from the first to the last. Both scans walk Suit.SlotTree in its enumeration order,
 * skip slots whose item has no Equip data and keep only items whose part code equals the focused
 * item's. The chosen item becomes ItemInfoPopup.FocusItem and is shown through ShowSuitItemInfo.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoEquipment
{
    using System.Collections.Generic;

    public class Left : NBase.NObject.IHandler
    {
        public Left()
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

            Logic.NFeature.Item focusItem = field.ItemInfoPopup.FocusItem;

            string szParts = focusItem.Base.Flyweight.Equip.Parts.Code.Value;

            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo focusItemInfo = NGameProcess.NField.NFunction.NUI.NItemInfoPopup.EquipInfo.ReadInfo(focusItem, 1);

            Logic.NFeature.Item findForwardItem = null;

            // Remembers the last matching item seen before reaching the focused one. With matching
            // items A, B, C and focus on B this yields A, while focus on A breaks at once and
            // leaves it null.
            foreach(KeyValuePair<ulong, Logic.NFeature.NProperty.Suit.Slot> slotInfo in Logic.Static.Entity.User.Property.Suit.SlotTree)
            {
                Logic.NFeature.Item scanItem = slotInfo.Value.Item;
                if (scanItem.Base.Flyweight.Equip.Null == true)
                    continue;

                if (szParts != scanItem.Base.Flyweight.Equip.Parts.Code.Value)
                    continue;

                if (focusItem == scanItem)
                    break;

                findForwardItem = scanItem;
            }

            if (findForwardItem != null)
            {
                field.ItemInfoPopup.FocusItem = findForwardItem;
                NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo itemInfo = NGameProcess.NField.NFunction.NUI.NItemInfoPopup.EquipInfo.ReadInfo(findForwardItem, 1);
                NGameProcess.NField.NFunction.NUI.NItemInfoPopup.EquipInfo.ShowSuitItemInfo(itemInfo);
                return;
            }

            // No earlier item was found, so the last matching item in the whole tree is taken
            // instead. In the A, B, C example, focus on A moves to C.
            Logic.NFeature.Item lastItem = null;

            foreach (KeyValuePair<ulong, Logic.NFeature.NProperty.Suit.Slot> slotInfo in Logic.Static.Entity.User.Property.Suit.SlotTree)
            {
                Logic.NFeature.Item scanItem = slotInfo.Value.Item;
                if (scanItem.Base.Flyweight.Equip.Null == true)
                    continue;

                if (szParts != scanItem.Base.Flyweight.Equip.Parts.Code.Value)
                    continue;

                lastItem = slotInfo.Value.Item;
            }

            field.ItemInfoPopup.FocusItem = lastItem;

            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo lastItemInfo = NGameProcess.NField.NFunction.NUI.NItemInfoPopup.EquipInfo.ReadInfo(lastItem, 1);
            NGameProcess.NField.NFunction.NUI.NItemInfoPopup.EquipInfo.ShowSuitItemInfo(lastItemInfo);
        }
    }
}
