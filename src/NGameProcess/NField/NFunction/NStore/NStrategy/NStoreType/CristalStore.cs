using StoreType = NGameObject.NControl.Store.StoreType;

namespace NGameProcess.NField.NFunction.NStore.NStrategy.NStoreType
{
    /// <summary>
    /// Store table rows of the CristalStore.
    /// </summary>
    public class CristalStore : IStrategy
    {
        public string Type { get { return "CristalStore"; } }

        public StoreType GetStoreType()
        {
            return StoreType.CristalStore;
        }
    }
}
