/*
 * Drives the popup that assigns an item to one of the user's quick slots. Open loads the popup for
 * a target item flyweight. LoadComplete wires the buttons, leaves edit mode and draws every slot
 * from the user's QuickSlot.ItemTree, keyed by slot offset. Edit mode toggles each slot between
 * register and unregister controls; outside edit mode, slots whose Conditions match the target's
 * QuickSlotPlace are highlighted. Register and unregister requests go out as packets built from
 * the slot offset and the target's Index. Unregistering also refreshes the matching potion buttons
 * on the main interface and clears the popup slot at once. Most members read the popup from the
 * shared field context and assert that it is loaded.
 */
namespace NGameProcess.NField.NFunction
{
    // Reference.
    using NGameProcess.NField.NFunction.NResource.NUI;

    // Extern reference.
    using Swift.Infra;

    using NGameProcess.NField.NHandler.NControl.NItemQuickSlotRegistPopup;
    
    public static class ItemQuickSlotRegistPopup
    {
        /// <summary>
        /// Redraws every slot from the user's quick slot data. A slot with no entry at its offset
        /// shows the register state, and a filled slot shows the item's icon in the unregister
        /// state.
        /// </summary>
        private static void RefreshAllSlot()
        {
            // Get UIContext.
            var context = NGameObject.NObject.Static.Instance.Field;

            if (null == context.ItemQuickSlotRegistPopup)
                return;

            foreach (var slot in context.ItemQuickSlotRegistPopup.Control.SlotList)
            {
                var offset = slot.Offset;
                // The handlers are recreated on every refresh, each bound to its slot's offset, so
                // a button press identifies its slot by offset.
                slot.BtnRegist.Handler = new Regist(offset);
                slot.BtnUnregist.Handler = new Unregist(offset);

                Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight item;
                bool exist = Logic.Static.Entity.User.QuickSlot.ItemTree.TryGetValue(offset, out item);

                if (false == exist)
                {
                    slot.ChangeRegistType();
                    continue;
                }

                // The icon name comes from the client-side flyweight held in pair, not from the
                // logic flyweight stored in the quick slot.
                var flyweight = item.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                slot.ChangeUnregistType(flyweight.IconName);
            }
        }

        private static void LoadComplete(NGameObject.NObject.NField.NControl.ItemQuickSlotRegistPopup objectControl)
        {
            // Get UIContext.
            var context = NGameObject.NObject.Static.Instance.Field;

            // Validation check.
            Trace.Assert(objectControl == context.ItemQuickSlotRegistPopup);

            // Initialization.
            context.ItemQuickSlotRegistPopup.Control.Enable(true);
            // Initialize runs before the handlers are set and before the slots are drawn, which
            // both use the control's slot collections.
            context.ItemQuickSlotRegistPopup.Control.Initialize();

            // Register button events.
            context.ItemQuickSlotRegistPopup.Control.BtnClose.Handler = new Close();
            context.ItemQuickSlotRegistPopup.Control.BtnEdit.Handler = new Edit();
            context.ItemQuickSlotRegistPopup.Control.BtnLeft.Handler = new Left();
            context.ItemQuickSlotRegistPopup.Control.BtnRight.Handler = new Right();

            // Refresh contents.
            ChangeEditMode(false);
            // ChangeEditMode runs before RefreshAllSlot, so the slot contents are drawn after the
            // button states have been set.
            RefreshAllSlot();
        }

        public static void Open(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight target)
        {
            // Items whose quick slot place is None cannot be registered, so no popup opens for
            // them.
            if (Logic.NTable.NFlyweight.NItem.Item.EQuickSlotPlace.None == target.QuickSlotPlace)
                return;

            // Get UIContext.
            var context = NGameObject.NObject.Static.Instance.Field;

            if (null != context.ItemQuickSlotRegistPopup)
                return;

            // Validation check.
            Trace.Assert(null != target);

            // Load ui object.
            context.ItemQuickSlotRegistPopup = Loader<NGameObject.NObject.NField.NControl.ItemQuickSlotRegistPopup>.Load(LoadComplete);
            // Target is set after Load returns, and LoadComplete reads it through ChangeEditMode,
            // so it has to be in place before the callback runs.
            context.ItemQuickSlotRegistPopup.Target = target;
        }

        // Unload UI.
        public static void Close()
        {
            // Get UIContext.
            var context = NGameObject.NObject.Static.Instance.Field;

            if (null == context.ItemQuickSlotRegistPopup)
                return;

            // UI Unload.
            Loader<NGameObject.NObject.NField.NControl.ItemQuickSlotRegistPopup>.Unload(context.ItemQuickSlotRegistPopup);
            context.ItemQuickSlotRegistPopup = null;
        }

        // Refresh all slots.
        public static void Refresh()
        {
            // Get UIContext.
            var context = NGameObject.NObject.Static.Instance.Field;
            
            if (null == context.ItemQuickSlotRegistPopup)
                return;

            // Refresh all slot.
            RefreshAllSlot();
        }

        // Change edit mode.
        public static void ChangeEditMode(bool enable)
        {
            // Get UIContext.
            var context = NGameObject.NObject.Static.Instance.Field;

            // Validation check.
            Trace.Assert(null != context.ItemQuickSlotRegistPopup);
            
            // The popup's IsEditMode flag stays in step with the edit button's visual state.
            context.ItemQuickSlotRegistPopup.IsEditMode = enable;
            context.ItemQuickSlotRegistPopup.Control.BtnEdit.SetState(enable, true);

            var target = context.ItemQuickSlotRegistPopup.Target;
            // conditionElixir is true when the target has Elixir data.
            var conditionElixir = (false == target.Elixir.Null) ? true : false;
            // Computed once before the loop, so every slot uses the same answer.
            var containsItem = IsAlreadyContainsItem();

            // Refresh all slot state with current edit mode value.
            foreach (var slot in context.ItemQuickSlotRegistPopup.Control.SlotList)
            {
                // Edit mode shows the remove controls and hides both the register button and the
                // highlights.
                if (true == enable)
                {
                    slot.SpriteX.Enable();
                    slot.BtnUnregist.Enable();
                    slot.BtnRegist.Disable();
                    slot.ShowEffect(false);
                }
                else
                {
                    slot.SpriteX.Disable();
                    slot.BtnUnregist.Disable();
                    slot.BtnRegist.Enable();

                    // A non-elixir target that already sits in some quick slot gets no highlight
                    // anywhere. An elixir keeps its highlights even if it is already registered.
                    // For example, a potion already in slot 1 leaves every slot unhighlighted,
                    // while an elixir in slot 1 still lights every slot whose Conditions include
                    // its place.
                    if (false == conditionElixir && true == containsItem)
                    {
                        slot.ShowEffect(false);
                    }
                    else
                    {
                        var isContains = slot.Conditions.Contains(target.QuickSlotPlace);
                        slot.ShowEffect(isContains);
                    }
                }
            }
        }
        
        // Update slot with ItemBinaryFlyweight instance.
        public static void UpdateSlot(byte offset, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight)
        {
            // Get a slot with offset.
            var slot = GetSlot(offset);

            // Draws the same way as a filled slot in RefreshAllSlot.
            var item = flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            slot.ChangeUnregistType(item.IconName);
        }

        // Clear slot.
        public static void ClearSlot(byte offset)
        {
            var slot = GetSlot(offset);
            slot.ChangeRegistType();
        }

        // Check that contains the item to be registered.
        public static bool IsAlreadyContainsItem()
        {
            // Get UIContext.
            var context = NGameObject.NObject.Static.Instance.Field;

            var flyweight = context.ItemQuickSlotRegistPopup.Target;

            // Compares the target flyweight against every registered value, whatever slot it is
            // in.
            return Logic.Static.Entity.User.QuickSlot.ItemTree.ContainsValue(flyweight);
        }

        // Send regist packet.
        public static void SendRegistPacket(byte offset)
        {
            // Get UIContext.
            var context = NGameObject.NObject.Static.Instance.Field;

            Trace.Assert(null != context.ItemQuickSlotRegistPopup);

            // Sends only the slot offset and the target's Index; the slot is not redrawn here.
            Logic.NPerform.NGame.NItem.CQ_SetQuickSlot.Send(offset, context.ItemQuickSlotRegistPopup.Target.Index);
        }

        // Send unregist packet.
        public static void SendUnregistPacket(byte offset)
        {
            // Send packet.
            Logic.NPerform.NGame.NItem.CQ_ClearQuickSlot.Send(offset);

            // Get UIContext.
            var context = NGameObject.NObject.Static.Instance.Field;

            // Reset main interface buttons.
            var mainInterface = context.MainInterface.Control.ControlContainer;

            NGameObject.NControl.NMainInterface.PotionSlot slotButton;
            bool exist = mainInterface.PotionSlotTree.TryGetValue(offset, out slotButton);
            // The main interface must have a potion button for every offset that can be
            // unregistered.
            Trace.Assert(true == exist);

            slotButton.ShowInActiveSet(Character.ExistRegistablePotion(slotButton));

            // The view tree might not have this offset; that is allowed, and its button is updated
            // only when it is found.
            exist = mainInterface.PotionSlotViewTree.TryGetValue(offset, out slotButton);

            if (true == exist)
            {
                slotButton.ShowInActiveSet(Character.ExistRegistablePotion(slotButton));
            }

            // Clear slot.
            ClearSlot(offset);
        }

        // Get target item.
        public static Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight GetTarget()
        {
            // Get UIContext.
            var context = NGameObject.NObject.Static.Instance.Field;

            Trace.Assert(null != context.ItemQuickSlotRegistPopup);

            return context.ItemQuickSlotRegistPopup.Target;
        }

        // Get one slot with offset.
        public static NGameObject.NControl.NItemQuickSlotRegistPopup.Slot GetSlot(byte offset)
        {
            // Get UIContext.
            var context = NGameObject.NObject.Static.Instance.Field;

            Trace.Assert(null != context.ItemQuickSlotRegistPopup);

            var tree = context.ItemQuickSlotRegistPopup.Control.SlotTree;
            NGameObject.NControl.NItemQuickSlotRegistPopup.Slot slot;

            bool exist = tree.TryGetValue(offset, out slot);
            Trace.Assert(true == exist);

            // A missing offset fails the assert above; callers must pass an offset that the popup
            // control has.
            return slot;
        }

        // Move left button.
        public static void MoveLeft()
        {
            // Get UIContext.
            var context = NGameObject.NObject.Static.Instance.Field;
            // There is no null check here, so this is valid only while the popup is loaded; the
            // same holds for MoveRight.
            var control = context.ItemQuickSlotRegistPopup.Control;
            control.MoveLeft();
        }

        // Move right button.
        public static void MoveRight()
        {
            // Get UIContext.
            var context = NGameObject.NObject.Static.Instance.Field;
            var control = context.ItemQuickSlotRegistPopup.Control;
            control.MoveRight();
        }
    }
}
