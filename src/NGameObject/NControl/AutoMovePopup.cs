namespace NGameObject.NControl
{
    /// <summary>
    /// Asks before the player is moved to the quest task's place; its buttons get their handlers
    /// from the quest code.
    /// </summary>
    public class AutoMovePopup : IControl
    {
        public override void SetBackButton()
        {
            // The popup only asks; it registers no back button.
        }
    }
}
