namespace NGameObject.NControl
{
    public class SuitQuickEquipPopup : IControl
    {
        public override void SetBackButton()
        {
        }
    }
}
