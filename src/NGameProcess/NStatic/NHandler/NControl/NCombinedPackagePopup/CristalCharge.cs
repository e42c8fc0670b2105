/*
 * Button handler in the combined package popup that opens the CristalCharge screen when the button
 * is released; every other touch event is ignored.
 */
using NGameObject.NControl.NCombinedPackagePopup;
using NGameObject.NObject.NStatic.NControl;
using NGameProcess.NStatic.NFunction;
using Swift.Infra;
using UIBase.NComponent;

#pragma warning disable CS1591
namespace NGameProcess.NStatic.NHandler.NControl.NCombinedPackagePopup
{
    public class CristalCharge : global::NBase.NObject.IHandler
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
            NGameProcess.NStatic.NFunction.CristalCharge.Open();
        }
    }
}
