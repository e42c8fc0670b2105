/*
 * Close button handler for the combined package popup: releasing the button closes the popup,
 * while press, long press and hover do nothing.
 */
using NGameObject.NObject.NStatic.NControl;
using NGameProcess.NStatic.NFunction;
using Swift.Infra;
using UIBase.NComponent;

#pragma warning disable CS1591
namespace NGameProcess.NStatic.NHandler.NControl.NCombinedPackagePopup
{
    public class Close : global::NBase.NObject.IHandler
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
            NGameProcess.NStatic.NFunction.CombinedPackagePopup.Close();
        }
    }
}
