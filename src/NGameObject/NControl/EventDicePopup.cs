using UIBase.NComponent;

namespace NGameObject.NControl
{
    /// <summary>
    /// Dice event board with its roll and close buttons.
    /// </summary>
    public class EventDicePopup : IControl
    {
        public CUIButton RunButton;
        public CUIButton CloseButton;
        // The last roll and its reward code as the server sent them.
        public int RunDice;
        public string RunReward;

        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }
    }
}
