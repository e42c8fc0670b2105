namespace NGameObject.NControl
{
    /// <summary>
    /// Comeback user event popup of the lobby; its background image is loaded by the lobby code.
    /// </summary>
    public class EventComebackUserPopup : IControl
    {
        public override void SetBackButton()
        {
            // A notice only; it registers no back button.
        }
    }
}
