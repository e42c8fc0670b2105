/*
 * Holds confirm and cancel buttons with no text field; SetBackButton pushes Btn_Cancel, not
 * Btn_Confirm, onto StackBackButton.
 */
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class ItemPopupPotentialReValuationNotChoosePopup : IControl
    {
        public CUIButton Btn_Confirm;
        public CUIButton Btn_Cancel;

        // --------------------------------------------------------------------
        // Custom Func
        // --------------------------------------------------------------------
        public override void SetBackButton()
        {
            StackBackButton.Push(Btn_Cancel);
        }
    }
}
