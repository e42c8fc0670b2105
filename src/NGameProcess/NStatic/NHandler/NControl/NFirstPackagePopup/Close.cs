/*
 * On release, closes the first-package popup through its shared function; press, long-press and
 * hover do nothing.
 */
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NFirstPackagePopup
{
    public class Close : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() { NGameProcess.NStatic.NFunction.FirstPackagePopup.Close(); }
    }
}
