namespace NGameObject.NControl
{
    /// <summary>
    /// Play time event: a reward for each ten minutes played.
    /// </summary>
    public class EventPlayTime : IControl
    {
        // One button (a CUIButton) and one received mark per reward, in the order of the rewards' minutes.
        public UnityEngine.GameObject[] RewardButtons;
        public UnityEngine.GameObject[] ReceivedMarks;

        public override void SetBackButton()
        {
            // A reward board; it registers no back button.
        }
    }
}
