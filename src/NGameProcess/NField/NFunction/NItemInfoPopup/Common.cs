namespace NGameProcess.NField.NFunction.NItemInfoPopup
{
    using InnerPopupDrop = NGameObject.NObject.NField.NControl.ItemInfoPopup.InnerPopupDrop;
    using InnerPopups = NGameObject.NObject.NField.NControl.ItemInfoPopup.InnerPopups;

    /// <summary>
    /// What the buttons of every category of the new-format item info popup share.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// Opens the drop popup for the focused item: its icon, name, stack count and, for graded
        /// equipment, the grade icon. Nothing opens without a focused item.
        /// </summary>
        public static void DropItem()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.ItemInfoPopup || null == field.ItemInfoPopup.infoData)
                return;

            Logic.NFeature.Item item = field.ItemInfoPopup.infoData.FocusItem;
            if (null == item)
                return;

            var itemTable = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            InnerPopupDrop drop = new InnerPopupDrop();
            drop.InnerPopupType = InnerPopups.Drop;
            drop.IconName = itemTable.IconName;
            drop.ItemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemTable.Language);
            drop.StackCount = Logic.NFeature.Item.GetStackCount(item);
            drop.ItemGradeActive = !itemTable.Equip.Null && null != itemTable.Equip.Grade;
            if (drop.ItemGradeActive)
                drop.GradeName = itemTable.Equip.Grade.IconName.Value;

            field.ItemInfoPopup.innerPopupInfoData = drop;
            field.ItemInfoPopup.Control.OpenInnerPopup(drop);
        }
    }
}
