/*
 * Handles the pet period extension popup and the confirmation popup opened from it. OpenPopup
 * loads the popup UI, stores it in the shared field UI context and records the item being used.
 * The load-complete callback then enables the control, wires the close button and fills the list
 * with bag items that CanPetPeriodExtension accepts. The use-check popup follows the same pattern.
 * Its open method stores the used item and the focused item, and its load-complete callback passes
 * both into the confirm handler. Each popup slot in the context is non-null only while that popup
 * is loaded, and each close method unloads it and clears the slot.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using Swift.Infra;
using NGameProcess.NField.NHandler.NControl.NPetPeriodExtensionPopup;
using BinaryFlyweight = ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;


namespace NGameProcess.NField.NFunction
{
    public static class ItemPetPeriodExtension
    {
        /// <summary>
        /// Adds one list entry for each bag item that the used item can extend, then switches the
        /// blank placeholder on when nothing was added. If the used item has no pet period
        /// extension data, it returns before any entry is added and before the placeholder state is
        /// set.
        /// </summary>
        private static void SetPosibleItemList()
        {
            // Get UIContext.
            var context = NGameObject.NObject.Static.Instance.Field;

            //Item Find.
            var control = context.PetPeriodExtensionPopup.Control;
            // UseItem is the item passed to OpenPopup. Its flyweight carries the
            // PetPeriodExtension data that each bag item is checked against.
            var useItem = context.PetPeriodExtensionPopup.UseItem.Base.Flyweight;
            var item = useItem.pair as BinaryFlyweight;

            if (useItem.PetPeriodExtension.Null)
                return;

            foreach (var unBindItem in Logic.Static.Entity.User.Bag.ItemTree)
            {
                if (false == CanPetPeriodExtension(unBindItem.Value, useItem))
                    continue;

                var component = control.PetPeriodExtensionList.Add(new UIBase.NComponent.NList.ListItem(), true) as NGameObject.NControl.NPetPeriodExtensionPopup.PetPeriodExtensionItem;
                // Each entry receives both the candidate item and the used item, so it can act on
                // the pair.
                component.SetItem(unBindItem.Value, context.PetPeriodExtensionPopup.UseItem);
            }

            if (control.PetPeriodExtensionList.Count > 0)
                control.SetBlankObject(false);
            else
                control.SetBlankObject(true);
        }

        /// <summary>
        /// An item qualifies only when all three checks pass: the used item has extension data, the
        /// candidate's flyweight has Pet data, and the candidate's period has expired. For example,
        /// a pet whose period is still running returns false.
        /// </summary>
        private static bool CanPetPeriodExtension(Logic.NFeature.Item unBindItem, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight useItem)
        {
            var itemBase = unBindItem.Base.Flyweight;
            var item = itemBase.pair as BinaryFlyweight;

            var itemUse = useItem.pair as BinaryFlyweight;

            if (useItem.PetPeriodExtension.Null)
                return false;
            if (itemBase.Pet.Null)
                return false;
            if (unBindItem.Period.IsExpire)
                return true;
            return false;
        }

        private static void LoadCompletePopup(NGameObject.NObject.NField.NControl.PetPeriodExtensionPopup objectControl)
        {
            var context = NGameObject.NObject.Static.Instance.Field;
            // The callback must belong to the popup currently stored in the context; a stale load
            // for a popup that was closed and reopened would fail here.
            Trace.Assert(objectControl == context.PetPeriodExtensionPopup);

            context.PetPeriodExtensionPopup.Control.Enable(true);
            context.PetPeriodExtensionPopup.Control.CloseButton.Handler = new Close();

            // Runs last, so the list is built only after the control is enabled.
            SetPosibleItemList();
        }

        public static void OpenPopup(Logic.NFeature.Item item)
        {
            // Get UIContext.
            var context = NGameObject.NObject.Static.Instance.Field;

            // Only one instance at a time: a second call while the popup is loaded does nothing,
            // and the new item is ignored.
            if (null != context.PetPeriodExtensionPopup)
                return;

            // Load ui object.
            context.PetPeriodExtensionPopup = Loader<NGameObject.NObject.NField.NControl.PetPeriodExtensionPopup>.Load(LoadCompletePopup);
            // UseItem is assigned after Load returns, and LoadCompletePopup reads it to build the
            // list, so it has to be set before the completion callback runs.
            context.PetPeriodExtensionPopup.UseItem = item;
        }

        public static void ClosePopup()
        {
            // Get UIContext.
            var context = NGameObject.NObject.Static.Instance.Field;

            if (null == context.PetPeriodExtensionPopup)
                return;

            // UI Unload.
            Loader<NGameObject.NObject.NField.NControl.PetPeriodExtensionPopup>.Unload(context.PetPeriodExtensionPopup);
            // Clearing the slot lets OpenPopup load the popup again.
            context.PetPeriodExtensionPopup = null;
        }

        #region UseCheckPopup
        private static void LoadCompleteUseCheckPopup(NGameObject.NObject.NField.NControl.PetPeriodExtensionUseCheckPopup objectControl)
        {
            var context = NGameObject.NObject.Static.Instance.Field;
            Trace.Assert(objectControl == context.PetPeriodExtensionUseCheckPopup);

            var control = context.PetPeriodExtensionUseCheckPopup.Control;

            context.PetPeriodExtensionUseCheckPopup.Control.Enable(true);

            // The handler takes the focus and use items as they are at load time; changes to the
            // context afterwards do not reach it.
            context.PetPeriodExtensionUseCheckPopup.Control.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NPetPeriodExtensionPopup.BtnConfirm(context.PetPeriodExtensionUseCheckPopup.FocusItem, context.PetPeriodExtensionUseCheckPopup.UseItem);
            context.PetPeriodExtensionUseCheckPopup.Control.BtnCancel.Handler = new NGameProcess.NField.NHandler.NControl.NPetPeriodExtensionPopup.BtnCancel();

            // The description text is built from the used item only.
            control.SetTextDescription(context.PetPeriodExtensionUseCheckPopup.UseItem);
        }

        public static void OpenUseCheckPopup(Logic.NFeature.Item item, Logic.NFeature.Item focusItem)
        {
            // Get UIContext.
            var context = NGameObject.NObject.Static.Instance.Field;

            if (null != context.PetPeriodExtensionUseCheckPopup)
                return;

            // Load ui object.
            context.PetPeriodExtensionUseCheckPopup = Loader<NGameObject.NObject.NField.NControl.PetPeriodExtensionUseCheckPopup>.Load(LoadCompleteUseCheckPopup);
            // Like OpenPopup, both items are stored after Load returns and are read by
            // LoadCompleteUseCheckPopup.
            context.PetPeriodExtensionUseCheckPopup.UseItem = item;
            context.PetPeriodExtensionUseCheckPopup.FocusItem = focusItem;
        }

        public static void CloseUseCheckPopup()
        {
            // Get UIContext.
            var context = NGameObject.NObject.Static.Instance.Field;

            if (null == context.PetPeriodExtensionUseCheckPopup)
                return;

            // UI Unload.
            Loader<NGameObject.NObject.NField.NControl.PetPeriodExtensionUseCheckPopup>.Unload(context.PetPeriodExtensionUseCheckPopup);
            context.PetPeriodExtensionUseCheckPopup = null;
        }
        #endregion
    }
}
