/*
 * Confirm button of the box choice confirmation popup. On release it sends the
 * open-box-with-choice request with the item number and the choices gathered earlier in the choice
 * popup.
 */
using NGameObject.NObject.NField.NControl;
using Logic.NPerform.NGame.NItem;
using Logic.NFeature;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NBoxInfoChoiceConfirmPopup
{
    public class BtnConfirm : NBase.NObject.IHandler
    {
        private ItemPopupBoxInfoChoiceConfirmPopup boxInfoChoiceConfirmPopup;

        public BtnConfirm(ItemPopupBoxInfoChoiceConfirmPopup boxInfoChoiceConfirmPopup)
        {
            this.boxInfoChoiceConfirmPopup = boxInfoChoiceConfirmPopup;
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
            bool check = true;
            Item item = boxInfoChoiceConfirmPopup.Info.ItemFeature;
            {
                // check is fixed at true, so this asserts that the box item's flyweight has
                // UseChoice set.
                Swift.Infra.Trace.Assert(check == item.Base.Flyweight.Box.UseChoice);
            }

            // ChoiceTree maps each list order to the chosen item index, as filled by
            // ChoicePopupItemCheck.
            QA_OpenBoxChoice.Send(
                item.Base.ItemNo, 
                boxInfoChoiceConfirmPopup.Info.ContentsData.Box.ChoiceTree);
        }
    }
}
