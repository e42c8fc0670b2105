/*
 * Cancels an item storage transaction. It hides the item transaction panel, disables the popup
 * control, clears the typed count, unloads the storage popup and drops the field's reference. The
 * steps run in this order because each reads field.StoragePopup, which is set to null last.
 */
namespace NGameProcess.NField.NHandler.NControl.NStoragePopup.NItemTransaction
{
    using NBase.NObject;
    using NGameObject.NObject;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using UnityEngine;

    public class Cancel : IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            field.StoragePopup.Control.ItemTransaction.gameObject.SetActive(false);

            field.StoragePopup.Control.Disable();
            field.StoragePopup.CacheCount.Clear();
            Loader<NGameObject.NObject.NField.NControl.StoragePopup>.Unload(field.StoragePopup);
            field.StoragePopup = null;
        }
    }
}
