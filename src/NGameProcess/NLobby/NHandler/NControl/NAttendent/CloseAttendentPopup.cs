/*
 * Passes the button release to AttendentPopup.Close in the lobby functions; the handler keeps no
 * state.
 */
using NBase.NObject;
using NGameProcess.NLobby.NFunction;

namespace NGameProcess.NLobby.NHandler.NControl.NAttendent
{
	public class CloseAttendentPopup : IHandler
	{
		public 	CloseAttendentPopup()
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
			AttendentPopup.Close();
		}
	}
}
