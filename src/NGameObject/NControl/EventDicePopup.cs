using UIBase.NComponent;

namespace NGameObject.NControl
{
    /// <summary>
    /// Dice event board with a close button.
    /// </summary>
    public class EventDicePopup : IControl
    {
        public CUIButton CloseButton;

        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }
    }
}
