/*
 * Opens the auto play popup on release; the other input callbacks do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet
{
	public class AutoHunt : NBase.NObject.IHandler
	{
		public AutoHunt ()
		{
		}

		public void OnDown ()
		{
		}

		public void OnLongDown ()
		{
		}

		public void OnHover ()
		{
		}

		public void OnUp ()
		{
			NFunction.AutoPlayPopup.Open ();
		}
	}
}
