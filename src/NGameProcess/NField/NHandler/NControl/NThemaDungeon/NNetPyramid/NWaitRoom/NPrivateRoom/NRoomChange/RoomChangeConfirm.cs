/*
 * Sends CN_RoomChange when the private room's room-change confirm button is released; the
 * confirmation object is not hidden here.
 */
using Logic.NPerform.NGame.NThemaDungeon;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NWaitRoom.NPrivateRoom.NRoomChange
{
	public class RoomChangeConfirm : NBase.NObject.IHandler
	{
		public RoomChangeConfirm( )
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
			Logic.NPerform.NGame.NThemaDungeon.CN_RoomChange.Send();
		}
	}
}
