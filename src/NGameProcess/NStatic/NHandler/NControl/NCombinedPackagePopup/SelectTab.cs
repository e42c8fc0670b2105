/*
 * Tab button handler for the combined package popup. On release it reads the tab index from the
 * shared UI temp key and selects that tab.
 */
using NGameObject.NControl.NCombinedPackagePopup;
using NGameObject.NObject.NStatic.NControl;
using NGameProcess.NStatic.NFunction;
using Swift.Infra;
using UIBase.NComponent;

#pragma warning disable CS1591
namespace NGameProcess.NStatic.NHandler.NControl.NCombinedPackagePopup
{
    public class SelectTab : global::NBase.NObject.IHandler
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
            // Temp.Key holds the pressed button's return key, and the cast expects an int to have
            // been set there.
            int index = (int)global::UIBase.NComponent.Static.Instance.Temp.Key;
            NGameProcess.NStatic.NFunction.CombinedPackagePopup.SelectTab(index);
        }
    }
}
