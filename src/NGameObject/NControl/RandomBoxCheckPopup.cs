/*
 * Shows a random box confirmation popup. Back input is bound to the cancel button, not confirm.
 */
using UIBase.NComponent;

using NGameProcess.NField.NFunction;

namespace NGameObject.NControl
{
    public class RandomBoxCheckPopup : IControl
    {
        public CUIText MainDesc;
        public CUIButton ConfirmButton;
        public CUIButton CancelButton;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.CancelButton);
        }
    }
}
