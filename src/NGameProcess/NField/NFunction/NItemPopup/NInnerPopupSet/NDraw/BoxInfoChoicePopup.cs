/*
 * Lists every entry of a choice box with a check button and a detail button, and keeps the use
 * button in step with how many entries are picked. Open stores the loaded control and its Info in
 * a Field slot, LoadComplete builds one row per package entry, and Close clears the list, unloads
 * the control and empties the slot. Each check handler gets the row's zero-based position, which
 * is the key it uses in the shared ChoiceTree. BoxInfoChoiceConfirmPopup reads those same keys
 * later.
 */
namespace NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw
{
    using NGameObject.NObject.NField.NControl;
    using NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NBoxInfoChoicePopup;
    using NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NBoxInfoChoicePopup.NChoiceListItem;
    using ClientLogic.Table.NFlyweight.NLanguage;

    /// <summary>
    /// Lists what a choice box holds, one row per package entry in table order, so the row index
    /// is the order the picks are sent with.
    /// </summary>
    public class BoxInfoChoicePopup : IDrawInnerPopup
    {
        public void Open(NGameObject.NControl.NItemPopup.NData.Info info)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Opening twice keeps the first popup and its Info.
            if (null != field.ItemPopupBoxInfoChoicePopup)
            {
                return;
            }

            field.ItemPopupBoxInfoChoicePopup = NResource.NUI.Loader<ItemPopupBoxInfoChoicePopup>.Load(LoadComplete);
            field.ItemPopupBoxInfoChoicePopup.Info = info;
        }

        public void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // A Close that arrives before the load has finished does nothing.
            if ((null == field.ItemPopupBoxInfoChoicePopup) || (null == field.ItemPopupBoxInfoChoicePopup.Control))
            {
                return;
            }

            field.ItemPopupBoxInfoChoicePopup.Control.ItemList.RemoveAll();
            NResource.NUI.Loader<ItemPopupBoxInfoChoicePopup>.Unload(field.ItemPopupBoxInfoChoicePopup);
            field.ItemPopupBoxInfoChoicePopup = null;
        }

        private void LoadComplete(ItemPopupBoxInfoChoicePopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.ItemPopupBoxInfoChoicePopup);

            NGameObject.NControl.ItemPopupBoxInfoChoicePopup control = objectControl.Control;
            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight boxFlyweight = objectControl.Info.ItemFeature.Base.Flyweight;
            var choiceTree = objectControl.Info.ContentsData.Box.ChoiceTree;

            control.Enable(true);
            control.BtnClose.Handler = new BtnClose();
            control.BtnUse.Handler = new BtnUse(objectControl);

            // This counts exactly as BoxInfoChoiceConfirmPopup counts, so a ChoiceTree key means
            // the same entry in both popups; being a byte, it wraps after 255.
            byte order = 0;
            foreach (Logic.NTable.NFlyweight.NItem.PackageItems.Flyweight.Item eachItem in boxFlyweight.Box.PackageItems.Items)
            {
                var row = control.ItemList.Add(new UIBase.NComponent.NList.ListItem()) as NGameObject.NControl.NItemPopupBoxInfoChoicePopup.ChoiceListItem;
                var clientFlyweight = eachItem.ItemCode.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

                row.Icon.SetSpriteCustomSize(clientFlyweight.IconName, 2.0f);
                row.TextName.SetText(Language.Static.Instance.GetMessage(clientFlyweight.Language), false);
                row.TextCount.SetText(eachItem.StackCount.Value.ToString(), false);
                // If no grade is found, the grade sprite is hidden rather than left blank.
                var grade = NAuction.Common.GetItemGrade(clientFlyweight);
                if (null != grade)
                    row.SpriteGrade.SetSprite(grade.IconName.Value);
                else
                    row.SpriteGrade.Disable();

                // Checks start from ChoiceTree, so reopening the popup shows the picks made
                // earlier.
                row.BtnCheck.SetState(choiceTree.ContainsKey(order), true);
                // The handler gets the key this row toggles and the entry's item index.
                row.BtnCheck.Handler = new ChoicePopupItemCheck(objectControl, order, eachItem.ItemCode.Index);
                row.BtnDetail.Handler = new ChoicePopupItemDetail(eachItem.ItemCode, eachItem.PeriodCode.Flyweight, eachItem.UpgradeLevel.Value);
                // Order is only advanced after it has been used for the check state and the
                // handler.
                order++;
            }

            // The description and the use button follow the picks, as the check handler keeps them.
            int maxCount = boxFlyweight.Box.ChoiceCount;
            string format = Language.Static.Instance.GetMessage("BoxInfoPopup_ChoicePopup_Desc");
            // MaxCount fills two format slots; with ChoiceCount 3 and one pick, the arguments are
            // 3, 1, 3.
            control.TextDescription.SetText(string.Format(format, maxCount, choiceTree.Count, maxCount), false);
            // The use button turns on once the picks reach ChoiceCount; 3 of 3 enables it and
            // makes it the return key, while 2 of 3 disables both.
            bool full = maxCount <= choiceTree.Count;
            control.BtnUse.SetState(full, true);
            control.BtnUse.SetReturnKey(full);
        }
    }
}
