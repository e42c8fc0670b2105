namespace NGameObject.NControl
{
    /// <summary>
    /// Welcome reward event popup of the lobby.
    /// </summary>
    public class EventWelcomeRewardPopup : IControl
    {
        public override void SetBackButton()
        {
            // A notice only; it registers no back button.
        }
    }
}
