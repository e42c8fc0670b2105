/*
 * Passes the button release to NFunction.StarforceUpgrade.CloseInitializeResultPopup; the handler
 * keeps no state, and its other input callbacks are left empty.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade
{
	public class CloseInitializeResultPopup : IHandler
	{
		public 	CloseInitializeResultPopup()
		{
		}
		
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
			NFunction.StarforceUpgrade.CloseInitializeResultPopup();
		}
	}
}
