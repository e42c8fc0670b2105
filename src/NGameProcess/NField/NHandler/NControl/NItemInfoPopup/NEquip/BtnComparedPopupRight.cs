/*
 * Handles the right arrow on the comparison side of the item info popup. It first reads the
 * focused item's equip info with a second argument of 1. It then walks the suit slot tree for
 * items with the focused item's parts code and picks the match just before the current compared
 * item. If there is none, it wraps to the last match in the tree, then refreshes the popup.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip
{
    using global::NGameObject.NObject;

    public class BtnComparedPopupRight : global::NBase.NObject.IHandler
    {   
        public BtnComparedPopupRight()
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
            Field field = NGameObject.NObject.Static.Instance.Field;
            global::NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData = field.ItemInfoPopup.infoData;
            if (infoData == null)
                return;
            global::Logic.NFeature.Item focus = infoData.FocusItem;
            if (focus == null)
                return;
            global::Logic.NFeature.Item comparedFocus = infoData.FocusComparedItem;
            if (focus == null)
                return;

            string code = focus.Base.Flyweight.Equip.Parts.Code.Value;
            global::NGameObject.NObject.NField.NControl.NItemInfoPopup.ItemInfo itemInfo = NGameProcess.NField.NFunction.NUI.NItemInfoPopup.EquipInfo.ReadInfo(focus, 1);
            global::Logic.NFeature.Item comparedItem = null;
            foreach (global::System.Collections.Generic.KeyValuePair<ulong, global::Logic.NFeature.NProperty.Suit.Slot> pair in global::Logic.Static.Entity.User.Property.Suit.SlotTree)    // item 찾아 이동한다.
            {
                global::Logic.NFeature.Item item = pair.Value.Item;
                if (item.Base.Flyweight.Equip.Null == true)
                    continue;
                if (code != item.Base.Flyweight.Equip.Parts.Code.Value)
                    continue;
                // The walk breaks on reaching the current compared item, so comparedItem holds the
                // match before it. For example, with matches A, B, C and C compared, B is chosen.
                if ((object)comparedFocus == (object)item)
                {
                    break;
                }

                comparedItem = item;
            }

            // A null value here means the compared item is the first match or is absent from the
            // tree, so the fallback pass runs.
            if (comparedItem != null)
            {
                infoData.FocusComparedItem = comparedItem;
                NGameProcess.NField.NFunction.NItemInfoPopup.ItemInfoPopup.Refresh();
                return;
            }


            global::Logic.NFeature.Item lastCodeItem = null;
            foreach (global::System.Collections.Generic.KeyValuePair<ulong, global::Logic.NFeature.NProperty.Suit.Slot> pair in global::Logic.Static.Entity.User.Property.Suit.SlotTree)    // item 찾아 이동한다.
            {
                global::Logic.NFeature.Item item = pair.Value.Item;
                if (item.Base.Flyweight.Equip.Null == true)
                    continue;
                if (code != item.Base.Flyweight.Equip.Parts.Code.Value)
                    continue;

                lastCodeItem = pair.Value.Item;
            }


            // This holds the last match in tree order. If no equipped item shares the parts code,
            // it is null and the popup refreshes with no compared item.
            infoData.FocusComparedItem = lastCodeItem;
            NGameProcess.NField.NFunction.NItemInfoPopup.ItemInfoPopup.Refresh();
        }
    }
}
