namespace NGameObject.NControl
{
    public class EventPlayTime : IControl
    {
        public override void SetBackButton()
        {
        }
    }
}
