using UIBase.NComponent;

namespace NGameObject.NControl
{
    /// <summary>
    /// MaeSaeng event boxes with a close button.
    /// </summary>
    public class EventMaeSaeng : IControl
    {
        public CUIButton CloseButton;

        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }
    }
}
