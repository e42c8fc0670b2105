namespace NGameObject.NControl
{
    public class AutoMovePopup : IControl
    {
        public override void SetBackButton()
        {
        }
    }
}
