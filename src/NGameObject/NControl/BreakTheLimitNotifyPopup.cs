namespace NGameObject.NControl
{
    /// <summary>
    /// Notice that the level limit was broken.
    /// </summary>
    public class BreakTheLimitNotifyPopup : IControl
    {
        public override void SetBackButton()
        {
            // A notice only; it registers no back button.
        }
    }
}
