/*
 * Shows a popup with a message and a confirm button; back input triggers confirm.
 */
using UIBase.NComponent;

using NGameProcess.NField.NFunction;

namespace NGameObject.NControl
{
    public class RandomBoxFailPopup : IControl
    {
        public CUIText Desc;
        public CUIButton ConfirmButton;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.ConfirmButton);
        }
    }
}
