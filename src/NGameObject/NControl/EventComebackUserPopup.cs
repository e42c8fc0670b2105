namespace NGameObject.NControl
{
    public class EventComebackUserPopup : IControl
    {
        public override void SetBackButton()
        {
        }
    }
}
