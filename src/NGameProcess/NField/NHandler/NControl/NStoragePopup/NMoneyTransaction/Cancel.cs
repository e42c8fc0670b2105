/*
 * Cancels a storage money transaction. It hides the money transaction panel, disables the popup
 * control, clears the typed amount, unloads the storage popup and clears the field's reference.
 * The reference is cleared last because every earlier step reads it.
 */
namespace NGameProcess.NField.NHandler.NControl.NStoragePopup.NMoneyTransaction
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

            field.StoragePopup.Control.MoneyTransaction.gameObject.SetActive(false);

            field.StoragePopup.Control.Disable();
            field.StoragePopup.CacheMoney.Clear();
            Loader<NGameObject.NObject.NField.NControl.StoragePopup>.Unload(field.StoragePopup);
            field.StoragePopup = null;
        }
    }
}
