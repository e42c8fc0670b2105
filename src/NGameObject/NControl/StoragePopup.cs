namespace NGameObject.NControl
{
    /// <summary>
    /// Storage popups: moving items, moving money and expanding the storage.
    /// </summary>
    public class StoragePopup : IControl
    {
        public NStoragePopup.ItemTransaction ItemTransaction;
        public NStoragePopup.MoneyTransaction MoneyTransaction;
        public NStoragePopup.StorageExpansion StorageExpansion;

        public override void SetBackButton()
        {
            // Each popup pushes its own cancel button when it opens.
        }
    }
}
