/*
 * Moves the compared item of the bag item comparison popup forward through the worn items whose
 * part matches the focused bag item. The focused item's info is read once and stays the left side;
 * only FocusComparedItem changes, and the new pair is shown through ShowBagItemComparedInfo.
 * Unlike the Right handler, it leaves field.Suit.FocusSuitItem untouched.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoEquipment
{
    using System.Collections.Generic;

    public class RightCompare : NBase.NObject.IHandler
    {
        public RightCompare()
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

        /// <summary>
        /// The compared item is the next worn item of the same part, wrapping to the first.
        /// </summary>
        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            Logic.NFeature.Item focusItem = field.ItemInfoPopup.FocusItem;
            Logic.NFeature.Item focusComparedItem = field.ItemInfoPopup.FocusComparedItem;

            string szParts = focusItem.Base.Flyweight.Equip.Parts.Code.Value;

            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo focusItemInfo = NGameProcess.NField.NFunction.NUI.NItemInfoPopup.EquipInfo.ReadInfo(focusItem, 1);

            Logic.NFeature.Item findComparedItem = null;
            // Becomes true once the current compared item is seen, and the next matching slot
            // after that is taken. With A, B, C and B compared the result is C.
            bool bPassedFocus = false;

            foreach(KeyValuePair<ulong, Logic.NFeature.NProperty.Suit.Slot> slotInfo in Logic.Static.Entity.User.Property.Suit.SlotTree)
            {
                Logic.NFeature.Item scanItem = slotInfo.Value.Item;
                if (scanItem.Base.Flyweight.Equip.Null == true)
                    continue;

                if (szParts != scanItem.Base.Flyweight.Equip.Parts.Code.Value)
                    continue;

                if (bPassedFocus == true)
                {
                    findComparedItem = scanItem;
                    break;
                }

                // The position is anchored to FocusComparedItem rather than FocusItem.
                if (focusComparedItem == scanItem)
                    bPassedFocus = true;
            }

            if (findComparedItem != null)
            {
                field.ItemInfoPopup.FocusComparedItem = findComparedItem;
                NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo itemInfo = NGameProcess.NField.NFunction.NUI.NItemInfoPopup.EquipInfo.ReadInfo(findComparedItem, 1);
                NGameProcess.NField.NFunction.NUI.NItemInfoPopup.EquipInfo.ShowBagItemComparedInfo(focusItemInfo, itemInfo);
                return;
            }

            // Wrap case: the compared item was the last match or was not found, so the first
            // matching slot is taken. With C compared this gives A, and with no compared item in
            // the tree the first match is chosen.
            Logic.NFeature.Item frontItem = null;

            foreach (KeyValuePair<ulong, Logic.NFeature.NProperty.Suit.Slot> slotInfo in Logic.Static.Entity.User.Property.Suit.SlotTree)
            {
                Logic.NFeature.Item scanItem = slotInfo.Value.Item;
                if (scanItem.Base.Flyweight.Equip.Null == true)
                    continue;

                if (szParts != scanItem.Base.Flyweight.Equip.Parts.Code.Value)
                    continue;

                frontItem = slotInfo.Value.Item;
                break;
            }

            field.ItemInfoPopup.FocusComparedItem = frontItem;

            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo lastItemInfo = NGameProcess.NField.NFunction.NUI.NItemInfoPopup.EquipInfo.ReadInfo(frontItem, 1);
            NGameProcess.NField.NFunction.NUI.NItemInfoPopup.EquipInfo.ShowBagItemComparedInfo(focusItemInfo, lastItemInfo);
        }
    }
}
