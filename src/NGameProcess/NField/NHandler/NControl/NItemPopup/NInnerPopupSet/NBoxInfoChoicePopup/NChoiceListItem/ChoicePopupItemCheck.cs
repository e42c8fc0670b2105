/*
 * Toggles one entry of a box's choice list when its check button is released. The entry's order is
 * the key into Info.ContentsData.Box.ChoiceTree. That tree maps order to item index and is shared
 * with the confirm popup that later sends it. A checked entry is removed. An unchecked entry is
 * added only while fewer than the box's ChoiceCount entries are chosen. After each change, the
 * description text and the Use button's state are refreshed from the same count.
 */
using UIBase.NComponent.NList;
using NGameObject.NObject.NField.NControl;
using Logic.NFeature;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NBoxInfoChoicePopup.NChoiceListItem
{
    public class ChoicePopupItemCheck : NBase.NObject.IHandler
    {
        private ItemPopupBoxInfoChoicePopup boxInfoChoicePopup;
        /// <summary>
        /// Position of this entry in the list. It is used both to find the list row and as the
        /// ChoiceTree key.
        /// </summary>
        private byte order;
        /// <summary>
        /// Item index stored as the ChoiceTree value when the entry is checked.
        /// </summary>
        private ushort itemIndex;

        public ChoicePopupItemCheck(ItemPopupBoxInfoChoicePopup boxInfoChoicePopup, byte order, ushort itemIndex)
        {
            this.boxInfoChoicePopup = boxInfoChoicePopup;
            this.order = order;
            this.itemIndex = itemIndex;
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
            NGameObject.NControl.ItemPopupBoxInfoChoicePopup control = boxInfoChoicePopup.Control;

            // Looks up the list row by order to reach its check button.
            ListItem listItem = control.ItemList.Search(order);
            Swift.Infra.Trace.Assert(null != listItem);
            var item = listItem.Item as NGameObject.NControl.NItemPopupBoxInfoChoicePopup.ChoiceListItem;

            var choiceTree = boxInfoChoicePopup.Info.ContentsData.Box.ChoiceTree;
            // Whether order is present in ChoiceTree decides the checked state, and the button is
            // only set to match it.
            bool exist = choiceTree.ContainsKey(order);
            
            // 언체크되었을때 
            if (exist) {
                item.BtnCheck.SetState(false, true);
                choiceTree.Remove(order);
                SetDescription(boxInfoChoicePopup);
                SetButton(boxInfoChoicePopup);
                return ;
            }
            
            // 체크되었을 때
            Item itemFeature = boxInfoChoicePopup.Info.ItemFeature;
            int choiceCount = itemFeature.Base.Flyweight.Box.ChoiceCount;
            // Refuses a new choice once the count reaches the limit. For example, with ChoiceCount
            // 3 and three entries chosen, a fourth press only shows the message. Unchecking is
            // never limited.
            if (choiceCount <= choiceTree.Count) {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("BoxInfoPopup_MaxChoiceItem");
                return;
            }

            item.BtnCheck.SetState(true, true);
            // Add cannot hit a duplicate key here, because the key was just found absent.
            choiceTree.Add(order, itemIndex);
            SetDescription(boxInfoChoicePopup);
            SetButton(boxInfoChoicePopup);
        }

        /// <summary>
        /// Fills the localized description format. Arguments 0 and 2 are both the limit and
        /// argument 1 is the current count, so two of three picks gives 3, 2, 3.
        /// </summary>
        private void SetDescription(ItemPopupBoxInfoChoicePopup boxInfoChoicePopup)
        {
            var language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
            string formatString = language.GetMessage("BoxInfoPopup_ChoicePopup_Desc");
            int maxCount = boxInfoChoicePopup.Info.ItemFeature.Base.Flyweight.Box.ChoiceCount;
            var result = string.Format(
                formatString, maxCount, boxInfoChoicePopup.Info.ContentsData.Box.ChoiceTree.Count, maxCount);
            boxInfoChoicePopup.Control.TextDescription.SetText(result, false);
        }

        private void SetButton(ItemPopupBoxInfoChoicePopup boxInfoChoicePopup)
        {
            int maxCount = boxInfoChoicePopup.Info.ItemFeature.Base.Flyweight.Box.ChoiceCount;
            int checkCount = boxInfoChoicePopup.Info.ContentsData.Box.ChoiceTree.Count;
            // Use stays disabled and off the return key until the count reaches the limit. With
            // ChoiceCount 3, counts 0 to 2 disable it and 3 enables it.
            if (checkCount < maxCount) {
                boxInfoChoicePopup.Control.BtnUse.SetState(false, true);
                boxInfoChoicePopup.Control.BtnUse.SetReturnKey(false);
            }
            else {
                boxInfoChoicePopup.Control.BtnUse.SetState(true, true);
                boxInfoChoicePopup.Control.BtnUse.SetReturnKey(true);
            }
        }
    }
}
