/*
 * Strategy for Store table rows of the ProductListStore: it pairs the type name "ProductListStore"
 * with StoreType.ProductListStore, and holds no state.
 */
using StoreType = NGameObject.NControl.Store.StoreType;

namespace NGameProcess.NField.NFunction.NStore.NStrategy.NStoreType
{
    /// <summary>
    /// Store table rows of the ProductListStore.
    /// </summary>
    public class ProductListStore : IStrategy
    {
        public string Type { get { return "ProductListStore"; } }

        public StoreType GetStoreType()
        {
            return StoreType.ProductListStore;
        }
    }
}
