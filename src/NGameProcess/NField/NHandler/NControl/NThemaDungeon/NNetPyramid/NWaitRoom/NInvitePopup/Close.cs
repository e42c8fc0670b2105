/*
 * Closes the wait room invite popup through WaitRoom.InvitePopup.Close when its close button is
 * released.
 */
using NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NWaitRoom.NInvitePopup
{
	public class Close : NBase.NObject.IHandler
	{
		public Close( )
		{
		}

		public void OnDown( )
		{
		}

		public void OnLongDown( )
		{
		}

		public void OnHover( )
		{
		}

		public void OnUp( )
		{
			WaitRoom.InvitePopup.Close();
		}
	}
}
