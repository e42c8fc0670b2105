/*
 * Steps the suit item info popup forward to the next worn item of the same equipment part,
 * wrapping from the last to the first. Both scans walk Suit.SlotTree in its enumeration order,
 * skip slots whose item lacks Equip data and compare part codes with the focused item's. Besides
 * FocusItem, the chosen slot is also written to field.Suit.FocusSuitItem, which the Left handler
 * does not update.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoEquipment
{
    using System.Collections.Generic;

    public class Right : NBase.NObject.IHandler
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

            Logic.NFeature.Item focusItem = field.ItemInfoPopup.FocusItem;

            string szParts = focusItem.Base.Flyweight.Equip.Parts.Code.Value;

            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo focusItemInfo = NGameProcess.NField.NFunction.NUI.NItemInfoPopup.EquipInfo.ReadInfo(focusItem, 1);

            // Set once the focused item is passed, so the next matching slot after it is the one
            // taken. With A, B, C and focus on B the result is C.
            bool bFind = false;

            Logic.NFeature.Item findForwardItem = null;

            foreach(KeyValuePair<ulong, Logic.NFeature.NProperty.Suit.Slot> slotInfo in Logic.Static.Entity.User.Property.Suit.SlotTree)
            {
                Logic.NFeature.Item scanItem = slotInfo.Value.Item;
                if (scanItem.Base.Flyweight.Equip.Null == true)
                    continue;

                if (szParts != scanItem.Base.Flyweight.Equip.Parts.Code.Value)
                    continue;

                if (bFind)
                {
                    field.Suit.FocusSuitItem = slotInfo.Value;
                    findForwardItem = slotInfo.Value.Item;
                    break;
                }

                if (focusItem != scanItem)
                    continue;

                bFind = true;
            }

            if (findForwardItem != null)
            {
                field.ItemInfoPopup.FocusItem = findForwardItem;
                NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo itemInfo = NGameProcess.NField.NFunction.NUI.NItemInfoPopup.EquipInfo.ReadInfo(findForwardItem, 1);
                NGameProcess.NField.NFunction.NUI.NItemInfoPopup.EquipInfo.ShowSuitItemInfo(itemInfo);
                return;
            }

            // Reached when the focused item is the last match or is not in the tree. The first
            // matching slot is taken, so focus on C wraps to A.
            Logic.NFeature.Item frontItem = null;

            foreach (KeyValuePair<ulong, Logic.NFeature.NProperty.Suit.Slot> slotInfo in Logic.Static.Entity.User.Property.Suit.SlotTree)
            {
                Logic.NFeature.Item scanItem = slotInfo.Value.Item;
                if (scanItem.Base.Flyweight.Equip.Null == true)
                    continue;

                if (szParts != scanItem.Base.Flyweight.Equip.Parts.Code.Value)
                    continue;

                // The slot is stored as FocusSuitItem in both scans, so it tracks the item shown.
                field.Suit.FocusSuitItem = slotInfo.Value;
                frontItem = slotInfo.Value.Item;
                break;
            }

            field.ItemInfoPopup.FocusItem = frontItem;

            NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo frontItemInfo = NGameProcess.NField.NFunction.NUI.NItemInfoPopup.EquipInfo.ReadInfo(frontItem, 1);
            NGameProcess.NField.NFunction.NUI.NItemInfoPopup.EquipInfo.ShowSuitItemInfo(frontItemInfo);
        }
    }
}
