namespace NGameObject.NControl
{
    /// <summary>
    /// Play time event: a reward for each ten minutes played.
    /// </summary>
    public class EventPlayTime : IControl
    {
        public override void SetBackButton()
        {
            // A reward board; it registers no back button.
        }
    }
}
