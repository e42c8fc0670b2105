/*
 * Closes the storage expansion prompt. It hides the prompt's panel, unloads the storage popup
 * through the UI loader and clears the field's reference. Unlike the transaction cancels, it
 * neither disables the control nor clears a cached value.
 */
namespace NGameProcess.NField.NHandler.NControl.NStoragePopup.NStorageExpansion
{
    using NBase.NObject;
    using NGameObject.NObject;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using UnityEngine;

    public class ExpansionCancel : IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            field.StoragePopup.Control.StorageExpansion.gameObject.SetActive(false);
            Loader<NGameObject.NObject.NField.NControl.StoragePopup>.Unload(field.StoragePopup);
            field.StoragePopup = null;
        }
    }
}
