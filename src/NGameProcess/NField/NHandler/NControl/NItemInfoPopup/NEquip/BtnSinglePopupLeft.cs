namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip
{
    using global::NGameObject.NObject;

    /// <summary>
    /// Steps the focused item backwards among equipped items with the same slot code, wrapping to
    /// the last one.
    /// </summary>
    public class BtnSinglePopupLeft : global::NBase.NObject.IHandler
    {   
        public BtnSinglePopupLeft()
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
            global::Logic.NFeature.Item changeItem = null;
            foreach (global::System.Collections.Generic.KeyValuePair<ulong, global::Logic.NFeature.NProperty.Suit.Slot> pair in global::Logic.Static.Entity.User.Property.Suit.SlotTree)    // item 찾아 이동한다.
            {
                global::Logic.NFeature.Item item = pair.Value.Item;
                if (item.Base.Flyweight.Equip.Null == true)
                    continue;
                if (code != item.Base.Flyweight.Equip.Parts.Code.Value)
                    continue;
                // Stops at the focused item; the item kept so far is the one before it.
                if ((object)focus == (object)item)
                {
                    break;
                }

                changeItem = item;
            }

            if (changeItem != null)
            {
                infoData.FocusItem = changeItem;
                NGameProcess.NField.NFunction.NItemInfoPopup.ItemInfoPopup.Refresh();
                return;
            }


            // The focused item was first or not found, so it wraps to the last match, or to null
            // if none match.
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


            infoData.FocusItem = lastCodeItem;
            NGameProcess.NField.NFunction.NItemInfoPopup.ItemInfoPopup.Refresh();
        }
    }
}
