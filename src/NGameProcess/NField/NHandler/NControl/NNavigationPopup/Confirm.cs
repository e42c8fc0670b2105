/*
 * Release handler for the navigation popup's confirm button. It calls Navigation.ConfirmPopup,
 * which handles the confirmation, and the press, long-press and hover callbacks are empty.
 */
using UnityEngine;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NNavigationPopup
{
    public class Confirm : IHandler
    {
        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            NGameProcess.NField.NFunction.Navigation.ConfirmPopup();
        }
    }
}
