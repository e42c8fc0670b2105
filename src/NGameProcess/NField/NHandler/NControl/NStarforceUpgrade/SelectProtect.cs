/*
 * Passes the release of the protect option to the starforce upgrade function; down, long press and
 * hover do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade
{
    using NBase.NObject;

    public class SelectProtect : IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NFunction.StarforceUpgrade.OnProtectSelected();
        }
    }
}
