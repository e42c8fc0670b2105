/*
 * Handles release on the megaphone failure popup's submit button. It disables the popup's control,
 * unloads the popup through the UI loader, and sets the field reference to null so that a later
 * load starts from an empty slot.
 */
using UnityEngine;
using NGameObject.NObject;
using Swift.Infra;

namespace NGameProcess.NField.NHandler.NControl.NMegaphoneFailPopup
{
    class Submit : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }

        public void OnUp()
        {
            NGameObject.NControl.MegaphoneFailPopup control = NGameObject.NObject.Static.Instance.Field.MegaphoneFailPopup.Control;
            control.Disable();

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MegaphoneFailPopup>.Unload(field.MegaphoneFailPopup);
            field.MegaphoneFailPopup = null;
        }
    }
}
