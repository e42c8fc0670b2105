/*
 * Asks whether to drop the item carried by Info and shows its icon, grade, name and stack count.
 * Open stores the loaded control and its Info in a Field slot, LoadComplete fills the fields from
 * the item's client flyweight, and Close unloads the control and empties the slot. The confirm
 * handler gets only the item number, taken when the load completes.
 */
namespace NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw
{
    using NGameObject.NObject.NField.NControl;
    using NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NDropPopup;
    using ClientLogic.Table.NFlyweight.NLanguage;

    /// <summary>
    /// Asks to drop the item of Info, showing its icon, grade, name and count.
    /// </summary>
    public class DropPopup : IDrawInnerPopup
    {
        public void Open(NGameObject.NControl.NItemPopup.NData.Info info)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // A second Open is ignored while this popup exists.
            if (null != field.ItemPopupDropPopup)
            {
                return;
            }

            field.ItemPopupDropPopup = NResource.NUI.Loader<ItemPopupDropPopup>.Load(LoadComplete);
            field.ItemPopupDropPopup.Info = info;
        }

        public void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Close returns early if the control has not loaded.
            if ((null == field.ItemPopupDropPopup) || (null == field.ItemPopupDropPopup.Control))
            {
                return;
            }

            NResource.NUI.Loader<ItemPopupDropPopup>.Unload(field.ItemPopupDropPopup);
            field.ItemPopupDropPopup = null;
        }

        private void LoadComplete(ItemPopupDropPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.ItemPopupDropPopup);

            NGameObject.NControl.ItemPopupDropPopup control = objectControl.Control;
            Logic.NFeature.Item item = objectControl.Info.ItemFeature;
            // Icon, grade and name come from the client flyweight reached through the item's pair.
            var clientFlyweight = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

            control.Enable(true);
            control.ItemIcon.SetSpriteCustomSize(clientFlyweight.IconName, 2.0f);
            var grade = NAuction.Common.GetItemGrade(clientFlyweight);
            if (null != grade)
                control.ItemGrade.SetSprite(grade.IconName.Value);
            else
                control.ItemGrade.Disable();
            control.ItemName.SetText(Language.Static.Instance.GetMessage(clientFlyweight.Language), false);
            // The count comes from the live item through GetStackCount, not from the table.
            control.ItemCount.SetText(Logic.NFeature.Item.GetStackCount(item).ToString(), false);

            // The confirm handler keeps the ItemNo read here, not the item object.
            control.BtnConfirm.Handler = new BtnConfirm(item.Base.ItemNo);
            control.BtnCancel.Handler = new BtnCancel();
        }
    }
}
