using UIBase.NComponent;

namespace NGameObject.NControl
{
    /// <summary>
    /// Generic message popup: one message with its fail-type icon and a confirm button.
    /// </summary>
    public class StaticPopup : IControl
    {
        public CUIButton ConfirmButton;
        public CUIText Message;
        public CUISprite Icon;

        public void Open()
        {
            Enable();
        }

        public void Close()
        {
            Disable();
        }

        public void SetContents(string message, string iconName)
        {
            Message.SetText(message);
            Icon.SetSprite(iconName);
        }

        public override void SetBackButton()
        {
            StackBackButton.Push(ConfirmButton);
        }
    }
}
