using UIBase.NComponent;

namespace NGameObject.NControl
{
    /// <summary>
    /// Dice event board with its roll and close buttons, its cycle rewards and the view of a reward taken.
    /// </summary>
    public class EventDicePopup : IControl
    {
        public CUIButton RunButton;
        public CUIButton CloseButton;
        public NEventDicePopup.EventDiceRewardSlot[] CycleRewardSlots;
        public NEventDicePopup.EventDiceResultPopup ResultPopup;
        // The last roll and its reward code as the server sent them.
        public int RunDice;
        public string RunReward;

        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }
    }
}
