namespace NGameObject.NControl
{
    public class EventDicePopup : IControl
    {
        public override void SetBackButton()
        {
        }
    }
}
