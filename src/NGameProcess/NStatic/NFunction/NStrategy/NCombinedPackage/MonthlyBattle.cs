/*
 * A package tab strategy whose visibility depends on two product sorts, MonthlyBattle1 and
 * MonthlyBattle2. It is never a reward tab. Entry refreshes MonthlyBattlePopup and exit closes it.
 */
using NGameObject.NControl;
using ESort = Logic.NTable.NDynamic.EventPackage.ESort;

namespace NGameProcess.NStatic.NFunction.NStrategy.NCombinedPackage
{
    /// <summary>
    /// The monthly battle tab: shown while either battle package is on sale.
    /// </summary>
    internal class MonthlyBattle : IStrategy
    {
        public string Type { get { return "MonthlyBattle"; } }

        public bool IsVisible()
        {
            // The || stops after the first query when it finds products, so MonthlyBattle2 is
            // queried only when MonthlyBattle1 has none.
            return 0 < NGameProcess.NStatic.NFunction.EventPackage.SelectProduct(ESort.MonthlyBattle1).Count
                || 0 < NGameProcess.NStatic.NFunction.EventPackage.SelectProduct(ESort.MonthlyBattle2).Count;
        }

        public bool IsReward()
        {
            return false;
        }

        public IControl GetControl()
        {
            var popup = NGameObject.NObject.NStatic.Static.Instance.MonthlyBattlePopup;
            // Returns null while the popup model is not loaded into Static.Instance.
            return (null == popup) ? null : popup.Control;
        }

        public void OnEntry()
        {
            NGameProcess.NStatic.NFunction.MonthlyBattlePopup.Update(true);
        }

        public void OnExit()
        {
            NGameProcess.NStatic.NFunction.MonthlyBattlePopup.Close();
        }
    }
}
