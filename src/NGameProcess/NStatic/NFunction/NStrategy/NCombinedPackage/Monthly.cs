/*
 * A package tab strategy: it is visible when EventPackage returns at least one MonthlyPackage
 * product, and it is never a reward tab. Entry refreshes MonthlyPackagePopup and exit closes it.
 */
using NGameObject.NControl;
using ESort = Logic.NTable.NDynamic.EventPackage.ESort;

namespace NGameProcess.NStatic.NFunction.NStrategy.NCombinedPackage
{
    /// <summary>
    /// The monthly package tab: shown while such a package is on sale.
    /// </summary>
    internal class Monthly : IStrategy
    {
        public string Type { get { return "Monthly"; } }

        public bool IsVisible()
        {
            return 0 < NGameProcess.NStatic.NFunction.EventPackage.SelectProduct(ESort.MonthlyPackage).Count;
        }

        public bool IsReward()
        {
            return false;
        }

        public IControl GetControl()
        {
            var popup = NGameObject.NObject.NStatic.Static.Instance.MonthlyPackagePopup;
            // Returns null while the popup model is not in Static.Instance, so a caller must allow
            // for a tab without a control.
            return (null == popup) ? null : popup.Control;
        }

        public void OnEntry()
        {
            NGameProcess.NStatic.NFunction.MonthlyPackagePopup.Update(true);
        }

        public void OnExit()
        {
            NGameProcess.NStatic.NFunction.MonthlyPackagePopup.Close();
        }
    }
}
