/*
 * Passes the button release to NFunction.StarforceUpgrade.CloseInitializeAskPopup; the handler
 * keeps no state, and its other input callbacks do nothing.
 */
using NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade
{
	public class CancelInitializeAskPopup : IHandler
	{
		public 	CancelInitializeAskPopup()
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
			NFunction.StarforceUpgrade.CloseInitializeAskPopup();
		}
	}
}
