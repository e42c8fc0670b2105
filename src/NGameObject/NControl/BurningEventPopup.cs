namespace NGameObject.NControl
{
    /// <summary>
    /// Burning event popup of the lobby; its own inner popups describe the event and pick the
    /// character.
    /// </summary>
    public class BurningEventPopup : IControl
    {
        public override void SetBackButton()
        {
            // The inner popups take the back key; it registers no back button.
        }
    }
}
