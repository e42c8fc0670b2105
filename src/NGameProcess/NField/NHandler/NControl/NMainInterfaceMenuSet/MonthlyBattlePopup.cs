/*
 * On release, opens the combined package popup and then refreshes its monthly battle part, unless
 * a popup is already stored in Static.Instance.MonthlyBattlePopup.
 */
using NBase.NObject;
using NGameObject.NObject.NStatic.NControl;
using NGameProcess.NStatic.NFunction;
using NGameObject.NObject.NStatic;
using CombinedPackagePopup = NGameProcess.NStatic.NFunction.CombinedPackagePopup;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet
{
    public class MonthlyBattlePopup : IHandler
    {
        public MonthlyBattlePopup()
        {

        }

        public void OnDown()     { }
        public void OnHover()    { }

        public void OnUp()
        {
            global::NGameObject.NObject.NStatic.NControl.MonthlyChargePopup popup = NGameObject.NObject.NStatic.Static.Instance.MonthlyBattlePopup;
            if(popup != null)
                return;

            // The combined popup is opened with false before Update(true), which is the reverse of
            // RoyalPackagePopup's order.
            CombinedPackagePopup.Open(false);

            global::NGameProcess.NStatic.NFunction.MonthlyBattlePopup.Update(true);
        }

        public void OnLongDown()  { }
    }
}
