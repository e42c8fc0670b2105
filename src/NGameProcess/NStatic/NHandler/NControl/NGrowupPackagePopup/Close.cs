/*
 * On release, closes the grow-up package popup through its shared function; other input events do
 * nothing.
 */
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NGrowupPackagePopup
{
    public class Close : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() { NGameProcess.NStatic.NFunction.GrowupPackagePopup.Close(); }
    }
}
