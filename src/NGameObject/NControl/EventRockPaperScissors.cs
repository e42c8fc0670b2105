using UIBase.NComponent;

namespace NGameObject.NControl
{
    /// <summary>
    /// Rock paper scissors event board.
    /// </summary>
    public class EventRockPaperScissors : IControl
    {
        public enum HandType
        {
            Rock,
            Paper,
            Scissors,
        }

        /// <summary>
        /// Game states as the field keeps them (ints of EPlayGameType).
        /// </summary>
        public static class PlayGame
        {
            public const int OnGoind = (int)NObject.NField.NControl.EventRockPaperScissors.EPlayGameType.OnGoind;
        }

        public CUIButton CloseButton;

        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }
    }
}
