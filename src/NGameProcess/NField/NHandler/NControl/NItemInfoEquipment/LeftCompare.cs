/*
 * Steps the compared item in the bag item comparison popup back to the previous worn item of the
 * same part as the focused bag item, wrapping from the first to the last. Slots without Equip data
 * are skipped, and part codes must equal the focused item's. Only FocusComparedItem moves; the
 * focused item stays fixed, and both are shown together through ShowBagItemComparedInfo.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoEquipment
{
    using System.Collections.Generic;

    public class LeftCompare : NBase.NObject.IHandler
    {
        public LeftCompare()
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
            Logic.NFeature.Item focusComparedItem = field.ItemInfoPopup.FocusComparedItem;

            string szParts = focusItem.Base.Flyweight.Equip.Parts.Code.Value;

            // The focused item's info is read once and reused as the left side of the comparison,
            // whichever item is picked.
            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo focusItemInfo = NGameProcess.NField.NFunction.NUI.NItemInfoPopup.EquipInfo.ReadInfo(focusItem, 1);

            Logic.NFeature.Item findForwardItem = null;

            foreach(KeyValuePair<ulong, Logic.NFeature.NProperty.Suit.Slot> slotInfo in Logic.Static.Entity.User.Property.Suit.SlotTree)
            {
                Logic.NFeature.Item scanItem = slotInfo.Value.Item;
                if (scanItem.Base.Flyweight.Equip.Null == true)
                    continue;

                if (szParts != scanItem.Base.Flyweight.Equip.Parts.Code.Value)
                    continue;

                // The scan stops at the current compared item, not the focused one. If the
                // compared item is not found at all, the loop runs to the end and yields the last
                // matching item.
                if (focusComparedItem == scanItem)
                    break;

                findForwardItem = scanItem;
            }

            if (findForwardItem != null)
            {
                field.ItemInfoPopup.FocusComparedItem = findForwardItem;
                NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo itemInfo = NGameProcess.NField.NFunction.NUI.NItemInfoPopup.EquipInfo.ReadInfo(findForwardItem, 1);
                NGameProcess.NField.NFunction.NUI.NItemInfoPopup.EquipInfo.ShowBagItemComparedInfo(focusItemInfo, itemInfo);
                return;
            }

            // Wrap case: the compared item was the first match, so the last match replaces it.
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

            field.ItemInfoPopup.FocusComparedItem = lastItem;

            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo lastItemInfo = NGameProcess.NField.NFunction.NUI.NItemInfoPopup.EquipInfo.ReadInfo(lastItem, 1);
            NGameProcess.NField.NFunction.NUI.NItemInfoPopup.EquipInfo.ShowBagItemComparedInfo(focusItemInfo, lastItemInfo);
        }
    }
}
