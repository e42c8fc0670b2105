namespace NGameObject.NControl
{
    public class EventWelcomeRewardPopup : IControl
    {
        public override void SetBackButton()
        {
        }
    }
}
