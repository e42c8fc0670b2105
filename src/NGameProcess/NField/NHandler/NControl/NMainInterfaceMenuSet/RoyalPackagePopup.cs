/*
 * Updates the royal package part with true and then opens the combined package popup with false.
 * This is the reverse of the monthly handlers' order, and there is no already-open check.
 */
using NGameProcess.NStatic.NFunction;
using NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet
{
    public class RoyalPackagePopup : IHandler
    {
        public RoyalPackagePopup()
        {

        }

        public void OnDown()     { }
        public void OnLongDown() { }
        public void OnHover()    { }

        public void OnUp()
        {
            global::NGameProcess.NStatic.NFunction.RoyalPackagePopup.Update(true);

            CombinedPackagePopup.Open(false);
        }
    }
}
