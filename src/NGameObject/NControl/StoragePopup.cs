namespace NGameObject.NControl
{
    public class StoragePopup : IControl
    {
        public override void SetBackButton()
        {
        }
    }
}
