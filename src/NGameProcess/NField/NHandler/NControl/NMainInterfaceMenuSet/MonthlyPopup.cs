/*
 * Release opens the combined package popup with false, then updates the monthly package part with
 * true; unlike the charge and battle handlers, there is no already-open check.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NObject.NStatic;
using NGameProcess.NStatic.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet
{
	public class MonthlyPopup : IHandler
	{
		public MonthlyPopup()
		{
		}

		public void OnDown()     { }
		public void OnLongDown() { }
		public void OnHover()    { }

		public void OnUp()
		{
			CombinedPackagePopup.Open(false);
            
            MonthlyPackagePopup.Update(true);
		}
	}
}
