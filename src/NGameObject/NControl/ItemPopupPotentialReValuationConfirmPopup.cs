/*
 * Holds a description text with confirm and cancel buttons; SetBackButton pushes Btn_Cancel onto
 * StackBackButton, and nothing else is set up here.
 */
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class ItemPopupPotentialReValuationConfirmPopup : IControl
    {
        public CUIText Desc;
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
