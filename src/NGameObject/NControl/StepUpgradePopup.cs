namespace NGameObject.NControl
{
    public class StepUpgradePopup : IControl
    {
        public override void SetBackButton()
        {
        }
    }
}
