namespace NGameObject.NControl
{
    public class BreakTheLimitNotifyPopup : IControl
    {
        public override void SetBackButton()
        {
        }
    }
}
