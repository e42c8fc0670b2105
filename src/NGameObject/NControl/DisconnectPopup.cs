/*
 * Holds a disconnect notice with a description text and a confirm button that is also registered
 * for back navigation.
 */
using NGameObject.NControl;
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class DisconnectPopup : IControl
    {
        public CUIText Description;

        public CUIButton ConfirmButton;

        public override void SetBackButton()
        {
            StackBackButton.Push(ConfirmButton);
        }
    }
}
