namespace NGameObject.NControl
{
    public class StarForceFieldWarpPopup : IControl
    {
        public override void SetBackButton()
        {
        }
    }
}
