/*
 * Opens and closes a popup with confirm and cancel buttons through the shared loader, keeping the
 * loaded object on the static instance. Open always starts from a fresh load, closing any popup
 * already there. LoadComplete wires the buttons once the prefab is ready, and Close unloads the
 * popup and clears the reference.
 */
using UnityEngine;
using Swift.Infra;
using NGameObject.NControl;
using NGameObject.NObject.NStatic;
using NGameObject.NObject.NStatic.NControl;
using NGameProcess.NStatic.NHandler.NControl.NToyWithdrawalPopup;
using NGameProcess.NField.NFunction.NResource.NUI;

#pragma warning disable CS1591

namespace NGameProcess.NStatic.NFunction 
{
    public static class ToyWithdrawalPopup
    {
        public static void Open()
        {
            if (NGameObject.NObject.NStatic.Static.Instance.ToyWithdrawalPopup != null)
            {
                // An existing popup is unloaded rather than reused, so every Open shows a fresh
                // copy.
                Close();
            }

            NGameObject.NObject.NStatic.Static.Instance.ToyWithdrawalPopup = Loader<global::NGameObject.NObject.NStatic.NControl.ToyWithdrawalPopup>.Load(LoadComplete);
        }

        private static void LoadComplete(global::NGameObject.NObject.NStatic.NControl.ToyWithdrawalPopup objectControl)
        {
            // The callback expects the object that Open stored; an object from an earlier,
            // replaced load would fail this assertion.
            Trace.Assert(objectControl == global::NGameObject.NObject.NStatic.Static.Instance.ToyWithdrawalPopup);
            global::NGameObject.NControl.ToyWithdrawalPopup control = objectControl.Control;
            control.Enable(true);
            control.CancelButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NToyWithdrawalPopup.Cancel();
            control.ConfirmButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NToyWithdrawalPopup.Confirm();
        }

        public static void Close()
        {
            if (NGameObject.NObject.NStatic.Static.Instance.ToyWithdrawalPopup == null)
            {
                return;
            }

            Loader<global::NGameObject.NObject.NStatic.NControl.ToyWithdrawalPopup>.Unload(global::NGameObject.NObject.NStatic.Static.Instance.ToyWithdrawalPopup);
            NGameObject.NObject.NStatic.Static.Instance.ToyWithdrawalPopup = null;
        }
    }
}
