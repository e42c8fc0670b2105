/*
 * Opens, fills and closes a popup that shows the ring or pendant slots for an item. Open starts a
 * UI load and stores the popup on the field object, whose non-null value also serves as the open
 * flag. When loading finishes, one of the LoadComplete overloads sets the close and slot handlers
 * and paints every equipped item whose part code matches the focus item. Close clears the focus
 * item, unloads the popup and resets the field entry so that Open can run again.
 */
namespace NGameProcess.NField.NFunction.NUI
{
    public static class BagSubEquipPopup
    {
        /// <summary>
        /// Returns without loading for a null item, for an item that is not equipment, or when a
        /// popup is already open, so at most one popup exists at a time.
        /// </summary>
        public static void Open(Logic.NFeature.Item focusItem)
        {
            if (focusItem == null)
                return;

            if (focusItem.Base.Flyweight.Equip == null)
                return;

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            if (field.BagSubEquipPopup != null)
                return;

            field.BagSubEquipPopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.BagSubEquipPopup>.Load(LoadComplete);
            // LoadComplete reads FocusItem and field.BagSubEquipPopup, so both need to be set by
            // the time the load callback runs.
            field.BagSubEquipPopup.FocusItem = focusItem;
        }

        /// <summary>
        /// Expects the focus item's part code to be Ring, Ring_Cash or Pendant; the type, container
        /// and code chosen from it drive every later step.
        /// </summary>
        private static void LoadComplete(NGameObject.NObject.NField.NControl.BagSubEquipPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.BagSubEquipPopup);
            field.BagSubEquipPopup.Control.Enable(true);

            // Both close buttons get a handler, whichever type is shown.
            field.BagSubEquipPopup.Control.PendantCloseButton.Handler = new NHandler.NControl.NBagSubEquipPopup.Close();
            field.BagSubEquipPopup.Control.RingCloseButton.Handler = new NHandler.NControl.NBagSubEquipPopup.Close();

            NGameObject.NControl.BagSubEquipPopup bagSubEquipPopup = field.BagSubEquipPopup.Control;
            Logic.NTable.NFlyweight.NItem.Parts.Flyweight partFlyweight = field.BagSubEquipPopup.FocusItem.Base.Flyweight.Equip.Parts;

            // Container
            //------------------------------------------------------------------------------
            NGameObject.NControl.BagSubEquipPopup.EType type = NGameObject.NControl.BagSubEquipPopup.EType.Pendant;
            NGameObject.NControl.NBagSubEquipPopup.SlotContainer container = null;

            string code = string.Empty;
            // Ring and Ring_Cash share the ring type and container but keep their own code, so the
            // view below shows only items with exactly that code: a Ring focus item skips equipped
            // Ring_Cash items.
            if (partFlyweight.Code.Value == "Ring")
            {
                type = NGameObject.NControl.BagSubEquipPopup.EType.Ring;
                container = bagSubEquipPopup.RingContainer;
                code = "Ring";
            }
            else if (partFlyweight.Code.Value == "Ring_Cash")
            {
                type = NGameObject.NControl.BagSubEquipPopup.EType.Ring;
                container = bagSubEquipPopup.RingContainer;
                code = "Ring_Cash";
            }
            else if (partFlyweight.Code.Value == "Pendant")
            {
                type = NGameObject.NControl.BagSubEquipPopup.EType.Pendant;
                container = bagSubEquipPopup.PendantContainer;
                code = "Pendant";
            }

            bagSubEquipPopup.SetType(type);

            container.InitializeAllSlot();

            // Handler
            //------------------------------------------------------------------------------
            byte offset = 0;
            foreach (NGameObject.NControl.NBagSubEquipPopup.NSlotContainer.Slot slot in container.ArraySlot)
            {
                // Each handler receives the slot's position in ArraySlot, counting from 0, so the
                // third slot gets offset 2.
                slot.Button.Handler = new NHandler.NControl.NBagSubEquipPopup.SelectSlot(offset);

                ++offset;
            }

            // View
            //------------------------------------------------------------------------------
            System.Collections.Generic.Dictionary<ulong, Logic.NFeature.NProperty.Suit.Slot> tree = Logic.Static.Entity.User.Property.Suit.SlotTree;
            // Items are not placed by iteration order; each equipped item goes to the slot named
            // by its own Offset.
            foreach (System.Collections.Generic.KeyValuePair<ulong, Logic.NFeature.NProperty.Suit.Slot> pairKeyValue in tree)
            {
                Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemBinaryFlyweight = pairKeyValue.Value.Item.Base.Flyweight;

                Logic.NTable.NFlyweight.NItem.Parts.Flyweight partFlyweight2 = itemBinaryFlyweight.Equip.Parts;

                if (partFlyweight2.Code.Value != code)
                    continue;

                // The client-side flyweight paired with the item supplies the icon and grade
                // sprite names.
                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight clientItemBinaryFlyweight = itemBinaryFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

                NGameObject.NControl.NBagSubEquipPopup.NSlotContainer.Slot containerSlot = container.GetSlot(pairKeyValue.Value.Offset);
                containerSlot.Button.SetState(true, true);

                containerSlot.Icon.SetSpriteCustomSize(clientItemBinaryFlyweight.IconName, 2);

                // Items without a grade keep this default frame sprite.
                string iconName = "item_color_box01";
                if (clientItemBinaryFlyweight.Equip.Grade != null)
                {
                    iconName = clientItemBinaryFlyweight.Equip.Grade.IconName.Value;
                }

                containerSlot.Grade.SetSprite(iconName, false);
            }
        }

        /// <summary>
        /// Runs the field's generic load handling first, then the popup setup above, and then
        /// applies fonts to the popup control.
        /// </summary>
        private static void LoadComplete(UnityEngine.Object obj, NGameObject.NResource.IContext context)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            field.LoadCompleteUI(obj, context);

            // Load Complete
            //------------------------------------------------------------------------------
            LoadComplete(field.BagSubEquipPopup);

            // Font
            //------------------------------------------------------------------------------
            NGameProcess.NField.NHandler.NControl.Common.SetFont(field.BagSubEquipPopup.Control);
        }

        /// <summary>
        /// Expects the popup to be open; setting the field entry back to null is what lets Open
        /// load the popup again.
        /// </summary>
        public static void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            field.BagSubEquipPopup.FocusItem = null;

            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.BagSubEquipPopup>.Unload(field.BagSubEquipPopup);
            field.BagSubEquipPopup = null;
        }
    }
}
