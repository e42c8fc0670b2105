namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip
{
    using global::NGameObject.NObject;

    /// <summary>
    /// Steps the focused item forward among same-slot equipped items and also moves the suit focus,
    /// wrapping to the first one.
    /// </summary>
    public class BtnSinglePopupRight : global::NBase.NObject.IHandler
    {   
        public BtnSinglePopupRight()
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

            string code = focus.Base.Flyweight.Equip.Parts.Code.Value;
            bool findFocus = false;
            global::Logic.NFeature.Item changeItem = null;
            foreach (global::System.Collections.Generic.KeyValuePair<ulong, global::Logic.NFeature.NProperty.Suit.Slot> pair in global::Logic.Static.Entity.User.Property.Suit.SlotTree)
            {
                global::Logic.NFeature.Item item = pair.Value.Item;
                if (item.Base.Flyweight.Equip.Null == true)
                    continue;
                if (code != item.Base.Flyweight.Equip.Parts.Code.Value)
                    continue;
                // The match found right after the focused item becomes the next one, and its slot
                // becomes the suit focus.
                if (findFocus == true)
                {
                    field.Suit.FocusSuitItem = pair.Value;
                    changeItem = pair.Value.Item;
                    break;
                }
                if ((object)focus != (object)item)
                    continue;

                findFocus = true;
            }

            if (changeItem != null)
            {
                infoData.FocusItem = changeItem;
                NGameProcess.NField.NFunction.NItemInfoPopup.ItemInfoPopup.Refresh();
                return;
            }

            // The focused item was last, or not in the tree, so it wraps to the first match.
            global::Logic.NFeature.Item firstChangeItem = null;

            foreach (global::System.Collections.Generic.KeyValuePair<ulong, global::Logic.NFeature.NProperty.Suit.Slot> pair in global::Logic.Static.Entity.User.Property.Suit.SlotTree)    // item 찾아 이동한다.
            {
                global::Logic.NFeature.Item item = pair.Value.Item;
                if (item.Base.Flyweight.Equip.Null == true)
                    continue;
                if (code != item.Base.Flyweight.Equip.Parts.Code.Value)
                    continue;

                field.Suit.FocusSuitItem = pair.Value;
                firstChangeItem = pair.Value.Item;
                break;
            }


            // With no match the focus becomes null while the suit focus keeps its old value.
            infoData.FocusItem = firstChangeItem;
            NGameProcess.NField.NFunction.NItemInfoPopup.ItemInfoPopup.Refresh();
        }
    }
}
