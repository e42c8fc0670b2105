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
        public CUIButton StartButton;
        public CUIButton RockButton;
        public CUIButton PaperButton;
        public CUIButton ScissorsButton;
        public CUIButton TicketInfoButton;
        // One row per game of the series, with its reward.
        public CUIListNew RewardList;
        // The tickets the account holds.
        public CUIText TicketCountText;
        // Shown while a hand is to be chosen.
        public UnityEngine.GameObject HandSelect;
        // The result of a game: one of the three marks, with its buttons.
        public UnityEngine.GameObject ResultPopup;
        public UnityEngine.GameObject ResultWin;
        public UnityEngine.GameObject ResultDraw;
        public UnityEngine.GameObject ResultLose;
        public CUIButton ResultOkButton;
        public CUIButton ResultCloseButton;
        // The name and count of a reward, or of the ticket.
        public UnityEngine.GameObject RewardInfoPopup;
        public CUISprite RewardInfoIcon;
        public CUIText RewardInfoText;
        public CUIButton RewardInfoCloseButton;

        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }
    }
}
