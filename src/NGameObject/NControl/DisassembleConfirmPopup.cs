/*
 * Holds a confirmation popup with a description text and confirm and cancel buttons. Cancel is
 * registered for back navigation.
 */
using NGameObject.NControl;
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class DisassembleConfirmPopup : IControl
    {
        public CUIText Desc;

        public CUIButton Btn_Confirm;

        public CUIButton Btn_Cancel;

        public override void SetBackButton()
        {
            StackBackButton.Push(Btn_Cancel);
        }
    }
}
