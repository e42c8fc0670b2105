/*
 * Release handler for the navigation popup's close button. It calls Navigation.ClosePopup, which
 * does the closing, and the press, long-press and hover callbacks are empty.
 */
using UnityEngine;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NNavigationPopup
{
    public class Close : IHandler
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
            NGameProcess.NField.NFunction.Navigation.ClosePopup();
        }
    }
}
