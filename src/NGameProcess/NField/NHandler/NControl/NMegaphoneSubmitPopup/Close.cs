/*
 * Handles release on the submit popup's close button. It disables the control, unloads the popup
 * through the UI loader and sets the field reference to null, which lets the megaphone Submit
 * handlers load the popup again.
 */
using UnityEngine;
using NGameObject.NObject;
using Swift.Infra;

namespace NGameProcess.NField.NHandler.NControl.NMegaphoneSubmitPopup
{
    class Close : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }

        public void OnUp()
        {
            NGameObject.NControl.MegaphoneSubmitPopup control = NGameObject.NObject.Static.Instance.Field.MegaphoneSubmitPopup.Control;
            control.Disable();

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MegaphoneSubmitPopup>.Unload(field.MegaphoneSubmitPopup);
            field.MegaphoneSubmitPopup = null;
        }
    }
}
