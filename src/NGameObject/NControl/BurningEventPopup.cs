namespace NGameObject.NControl
{
    public class BurningEventPopup : IControl
    {
        public override void SetBackButton()
        {
        }
    }
}
