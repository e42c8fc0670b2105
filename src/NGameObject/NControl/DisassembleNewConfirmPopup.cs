/*
 * Holds a confirmation popup with a list and confirm, cancel and close buttons. Cancel, not close,
 * is registered for back navigation.
 */
using NGameObject.NControl;
using UIBase.NComponent;
using UIBase.NComponent.NList;

namespace NGameObject.NControl
{
    public class DisassembleNewConfirmPopup : IControl
    {
        public CUIListNew List;

        public CUIButton ConfirmButton;

        public CUIButton CancelButton;

        public CUIButton CloseButton;

        public override void SetBackButton()
        {
            StackBackButton.Push(CancelButton);
        }
    }
}
