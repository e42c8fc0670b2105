/*
 * Shows a popup whose only control is a confirm button, which is also the back button target.
 */
using UIBase.NComponent;

using NGameProcess.NField.NFunction;

namespace NGameObject.NControl
{
    public class RandomBoxRetryFailPopup : IControl
    {
        public CUIButton ConfirmButton;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.ConfirmButton);
        }
    }
}
