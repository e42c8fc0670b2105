namespace NGameObject.NControl
{
    public class ExpeditionEnterPopup : IControl
    {
        public override void SetBackButton()
        {
        }
    }
}
