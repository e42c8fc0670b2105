/*
 * Passes the button release to NFunction.StarforceUpgrade.OpenRestoreAsk; the handler keeps no
 * state.
 */
using NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade
{
	public class OpenRestoreAsk : IHandler
	{
		public 	OpenRestoreAsk()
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
			NFunction.StarforceUpgrade.OpenRestoreAsk();
		}
	}
}
