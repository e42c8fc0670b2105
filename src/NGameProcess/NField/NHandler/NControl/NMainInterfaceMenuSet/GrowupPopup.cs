/*
 * Menu button handler whose release refreshes the growup package popup, passing true; the other
 * events are ignored.
 */
using NGameProcess.NStatic.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet
{
	public class GrowupPopup : NBase.NObject.IHandler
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
			GrowupPackagePopup.Update(true);
		}
	}
}
