/*
 * Moves the comparison side of the item info popup to another equipped item with the same parts
 * code as the focused item. The first pass walks the suit slot tree in order and remembers the
 * last matching item seen before the current compared item. If that pass finds one, it becomes the
 * compared item. Otherwise a second pass takes the last matching item in the tree. The popup is
 * refreshed in either case.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip
{
    using global::NGameObject.NObject;

    public class BtnComparedPopupLeft : global::NBase.NObject.IHandler
    {   
        public BtnComparedPopupLeft()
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

            // The focused item's parts code decides which equipped items take part, so the focused
            // item is assumed to carry equip data.
            string code = focus.Base.Flyweight.Equip.Parts.Code.Value;
            global::Logic.NFeature.Item comparedItem = null;
            foreach (global::System.Collections.Generic.KeyValuePair<ulong, global::Logic.NFeature.NProperty.Suit.Slot> pair in global::Logic.Static.Entity.User.Property.Suit.SlotTree)    // item 찾아 이동한다.
            {
                global::Logic.NFeature.Item item = pair.Value.Item;
                if (item.Base.Flyweight.Equip.Null == true)
                    continue;
                if (code != item.Base.Flyweight.Equip.Parts.Code.Value)
                    continue;
                // The reference comparison stops the walk at the current compared item, leaving
                // comparedItem as the match just before it. For example, with matches A, B, C in
                // tree order and B compared, A is chosen.
                if ((object)comparedFocus == (object)item)
                {
                    break;
                }

                comparedItem = item;
            }

            // A null value here means the compared item is the first match or is not in the tree,
            // so the wrap-around pass runs.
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

                // This is overwritten on every match, so the last matching item in tree order
                // wins. If no equipped item shares the code, the compared item becomes null.
                lastCodeItem = pair.Value.Item;
            }


            infoData.FocusComparedItem = lastCodeItem;
            NGameProcess.NField.NFunction.NItemInfoPopup.ItemInfoPopup.Refresh();
        }
    }
}
