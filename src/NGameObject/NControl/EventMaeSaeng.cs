namespace NGameObject.NControl
{
    public class EventMaeSaeng : IControl
    {
        public override void SetBackButton()
        {
        }
    }
}
