/*
 * On release, closes the new-product package popup through its shared function; other input events
 * do nothing.
 */
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NNewProductPackagePopup
{
    public class Close : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() { NGameProcess.NStatic.NFunction.NewProductPackagePopup.Close(); }
    }
}
