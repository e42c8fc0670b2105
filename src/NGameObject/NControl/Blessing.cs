using UIBase.NComponent;

namespace NGameObject.NControl
{
    /// <summary>
    /// Blessing list of the lobby with a close button.
    /// </summary>
    public class Blessing : IControl
    {
        public CUIButton CloseButton;

        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }
    }
}
