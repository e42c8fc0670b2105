/*
 * Unloads the popup model held in Static.Instance and clears that slot. When nothing is loaded it
 * does nothing.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using Model = NGameObject.NObject.NStatic.NControl.NewProductPackagePopup;

#pragma warning disable CS1591

namespace NGameProcess.NStatic.NFunction
{
    /// <summary>
    /// The new product package popup.
    /// </summary>
    public static class NewProductPackagePopup
    {
        public static void Close()
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.NewProductPackagePopup;
            if (null == popup) { return; }
            Loader<Model>.Unload(popup);
            // Because the slot is cleared, a second Close returns at the null check.
            NGameObject.NObject.NStatic.Static.Instance.NewProductPackagePopup = null;
        }
    }
}
