/*
 * Public store strategy contract that adds one member reporting the StoreType, aliased from the
 * control namespace, that the strategy handles.
 */
using Swift.Infra.NFlyweight;
using StoreType = NGameObject.NControl.Store.StoreType;

namespace NGameProcess.NField.NFunction.NStore.NStrategy.NStoreType
{
    public interface IStrategy : Swift.Infra.NFlyweight.IStrategy
    {
        StoreType GetStoreType();
    }
}
