/*
 * Holds a warning popup with confirm and cancel buttons. Cancel is registered for back navigation.
 */
using NGameObject.NControl;
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class DisassembleWarningPopup : IControl
    {
        public CUIButton ConfirmButton;

        public CUIButton CancelButton;

        public override void SetBackButton()
        {
            StackBackButton.Push(CancelButton);
        }
    }
}
