/*
 * Use button of the box choice popup, which moves the flow on to the box confirmation popup, but
 * only once the shared flag says the choices are complete.
 */
using NGameObject.NObject.NField.NControl;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NBoxInfoChoicePopup
{
    public class BtnUse : NBase.NObject.IHandler
    {
        private ItemPopupBoxInfoChoicePopup boxInfoChoicePopup;

        public BtnUse(ItemPopupBoxInfoChoicePopup boxInfoChoicePopup)
        {
            this.boxInfoChoicePopup = boxInfoChoicePopup;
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
            // The caller stores a bool in the shared Temp.Key. False stops here with a system
            // message, and no popup opens.
            bool check = (bool)UIBase.NComponent.Static.Instance.Temp.Key;
            if (!check) {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("BoxInfoPopup_ExistNotChoiceItem");
                return;
            }

            // Passes the same Info on, so the confirm popup sees the ChoiceTree built in this
            // popup.
            NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Open(
                NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupBoxInfoConfirmPopup, 
                boxInfoChoicePopup.Info);
        }
    }
}
