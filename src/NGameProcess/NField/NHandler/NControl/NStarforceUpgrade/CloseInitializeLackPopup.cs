/*
 * Passes the button release to NFunction.StarforceUpgrade.CloseInitializeLackPopup; the handler
 * keeps no state, and its other input callbacks do nothing.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade
{
	public class CloseInitializeLackPopup : IHandler
	{
		public 	CloseInitializeLackPopup()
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
			NFunction.StarforceUpgrade.CloseInitializeLackPopup();
		}
	}
}
