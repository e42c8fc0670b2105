/*
 * Passes the button release to NFunction.StarforceUpgrade.CloseRestoreAsk; the handler keeps no
 * state, and its other input callbacks do nothing.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade
{
	public class CloseRestoreAsk : IHandler
	{
		public 	CloseRestoreAsk()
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
			NFunction.StarforceUpgrade.CloseRestoreAsk();
		}
	}
}
