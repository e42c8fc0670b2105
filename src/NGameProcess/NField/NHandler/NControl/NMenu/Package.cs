/*
 * On button release, opens the combined package popup without checking for an existing window.
 */
using NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NMenu
{
    public class Package : IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}
        public void OnUp()
        {
            NGameProcess.NStatic.NFunction.CombinedPackagePopup.Open();
        }
    }
}
