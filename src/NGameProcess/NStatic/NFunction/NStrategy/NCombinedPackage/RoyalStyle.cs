/*
 * A package tab strategy: it is visible when EventPackage returns at least one RoyalPackage
 * product, and it is never a reward tab. Entry refreshes RoyalPackagePopup and exit closes it.
 */
using NGameObject.NControl;
using ESort = Logic.NTable.NDynamic.EventPackage.ESort;

namespace NGameProcess.NStatic.NFunction.NStrategy.NCombinedPackage
{
    /// <summary>
    /// The royal style package tab: shown while such a package is on sale.
    /// </summary>
    internal class RoyalStyle : IStrategy
    {
        public string Type { get { return "RoyalStyle"; } }

        public bool IsVisible()
        {
            return 0 < NGameProcess.NStatic.NFunction.EventPackage.SelectProduct(ESort.RoyalPackage).Count;
        }

        public bool IsReward()
        {
            return false;
        }

        public IControl GetControl()
        {
            var popup = NGameObject.NObject.NStatic.Static.Instance.RoyalPackagePopup;
            // Returns null while the popup model is not in Static.Instance, so a caller must allow
            // for a tab without a control.
            return (null == popup) ? null : popup.Control;
        }

        public void OnEntry()
        {
            NGameProcess.NStatic.NFunction.RoyalPackagePopup.Update(true);
        }

        public void OnExit()
        {
            NGameProcess.NStatic.NFunction.RoyalPackagePopup.Close();
        }
    }
}
