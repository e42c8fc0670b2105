/*
 * Holds the result popup's list, empty-list text, and confirm and close buttons. The confirm
 * button, not the close button, is registered for back navigation.
 */
using NGameObject.NControl;
using UIBase.NComponent;
using UIBase.NComponent.NList;

namespace NGameObject.NControl
{
    public class DisassembleItemResult : IControl
    {
        public CUIButton ConfirmButton;

        public CUIListNew List;

        public CUIText DescEmpty;

        public CUIButton CloseButton;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.ConfirmButton);
        }
    }
}
