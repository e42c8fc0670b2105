/*
 * Ties the first package strategy to FirstPackagePopup: entering forces the offer open, and
 * leaving closes it. The popup's control serves as the tab's control, or null while the popup is
 * closed.
 */
using NGameObject.NControl;
using ESort = Logic.NTable.NDynamic.EventPackage.ESort;

namespace NGameProcess.NStatic.NFunction.NStrategy.NCombinedPackage
{
    /// <summary>
    /// The first package tab: shown while such a package is on sale.
    /// </summary>
    internal class FirstBuy : IStrategy
    {
        public string Type { get { return "FirstBuy"; } }

        public bool IsVisible()
        {
            // Counts products on sale, sold-out ones included, so the tab can show while Update
            // finds nothing to offer and closes the popup.
            return 0 < NGameProcess.NStatic.NFunction.EventPackage.SelectProduct(ESort.FirstPackage).Count;
        }

        public bool IsReward()
        {
            return false;
        }

        public IControl GetControl()
        {
            var popup = NGameObject.NObject.NStatic.Static.Instance.FirstPackagePopup;
            return (null == popup) ? null : popup.Control;
        }

        public void OnEntry()
        {
            NGameProcess.NStatic.NFunction.FirstPackagePopup.Update(true);
        }

        public void OnExit()
        {
            NGameProcess.NStatic.NFunction.FirstPackagePopup.Close();
        }
    }
}
