/*
 * Holds a message text and a single confirm button; SetBackButton pushes Btn_Confirm, the only
 * button, onto StackBackButton.
 */
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class ItemPopupPotentialReValuationFailPopup : IControl
    {
        public CUIText Message;
        public CUIButton Btn_Confirm;

        // --------------------------------------------------------------------
        // Custom Func
        // --------------------------------------------------------------------
        public override void SetBackButton()
        {
            StackBackButton.Push(Btn_Confirm);
        }
    }
}
