namespace NGameObject.NControl
{
    /// <summary>
    /// Pointing hand of the Evan tutorial.
    /// </summary>
    public class EvanTutorialHand : IControl
    {
        public override void SetBackButton()
        {
            // A tutorial pointer; it registers no back button.
        }
    }
}
