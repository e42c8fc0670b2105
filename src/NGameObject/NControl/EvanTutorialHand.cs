namespace NGameObject.NControl
{
    public class EvanTutorialHand : IControl
    {
        public override void SetBackButton()
        {
        }
    }
}
