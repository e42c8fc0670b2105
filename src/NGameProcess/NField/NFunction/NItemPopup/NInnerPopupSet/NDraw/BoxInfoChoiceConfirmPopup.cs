/*
 * Shows, for confirmation, only the box entries the player has picked, with each entry's icon,
 * name and count. Open loads the control and stores it in a slot on the shared Field; the loader's
 * callback, LoadComplete, fills the list, and Close clears and unloads the control and empties the
 * slot. The picks are the keys of the box's ChoiceTree, read as zero-based positions in the box's
 * package item list. A non-null slot is what marks the popup as open.
 */
namespace NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw
{
    using NGameObject.NObject.NField.NControl;
    using NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NBoxInfoChoiceConfirmPopup;
    using ClientLogic.Table.NFlyweight.NLanguage;

    /// <summary>
    /// Shows the picked entries of a choice box before they are sent.
    /// </summary>
    public class BoxInfoChoiceConfirmPopup : IDrawInnerPopup
    {
        public void Open(NGameObject.NControl.NItemPopup.NData.Info info)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // A second Open while the popup exists does nothing, so the first Info stays in use.
            if (null != field.ItemPopupBoxInfoChoiceConfirmPopup)
            {
                return;
            }

            field.ItemPopupBoxInfoChoiceConfirmPopup = NResource.NUI.Loader<ItemPopupBoxInfoChoiceConfirmPopup>.Load(LoadComplete);
            // LoadComplete reads Info from the loaded object, so Info has to be in place before
            // that callback uses it.
            field.ItemPopupBoxInfoChoiceConfirmPopup.Info = info;
        }

        public void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // If the control has not loaded yet, Close returns and leaves the slot set.
            if ((null == field.ItemPopupBoxInfoChoiceConfirmPopup) || (null == field.ItemPopupBoxInfoChoiceConfirmPopup.Control))
            {
                return;
            }

            // The rows are removed before the unload, and the slot is emptied afterwards so that a
            // later Open can load again.
            field.ItemPopupBoxInfoChoiceConfirmPopup.Control.ItemList.RemoveAll();
            NResource.NUI.Loader<ItemPopupBoxInfoChoiceConfirmPopup>.Unload(field.ItemPopupBoxInfoChoiceConfirmPopup);
            field.ItemPopupBoxInfoChoiceConfirmPopup = null;
        }

        private void LoadComplete(ItemPopupBoxInfoChoiceConfirmPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The loaded object must be the one Open stored; a load that finishes after a Close
            // and reopen would fail this check.
            Swift.Infra.Trace.Assert(objectControl == field.ItemPopupBoxInfoChoiceConfirmPopup);

            NGameObject.NControl.ItemPopupBoxInfoChoiceConfirmPopup control = objectControl.Control;
            var choiceTree = objectControl.Info.ContentsData.Box.ChoiceTree;

            control.Enable(true);
            control.BtnCancel.Handler = new BtnCancel();
            control.BtnConfirm.Handler = new BtnConfirm(objectControl);

            // Order counts every package entry, picked or not, and is a byte, so past 255 entries
            // it wraps to 0.
            byte order = 0;
            foreach (Logic.NTable.NFlyweight.NItem.PackageItems.Flyweight.Item eachItem in objectControl.Info.ItemFeature.Base.Flyweight.Box.PackageItems.Items)
            {
                // The post-increment moves order forward for every item, not only for picked ones;
                // with three items and keys {0, 2}, the first and third entries are shown.
                if (choiceTree.ContainsKey(order++))
                {
                    var row = control.ItemList.Add(new UIBase.NComponent.NList.ListItem()) as NGameObject.NControl.NItemPopupBoxInfoChoiceConfirmPopup.ChoiceConfirmListItem;
                    var clientFlyweight = eachItem.ItemCode.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                    row.Icon.SetSpriteCustomSize(clientFlyweight.IconName, 2.0f);
                    row.TextName.SetText(Language.Static.Instance.GetMessage(clientFlyweight.Language), false);
                    row.TextCount.SetText(eachItem.StackCount.Value.ToString(), false);
                }
            }
        }
    }
}
