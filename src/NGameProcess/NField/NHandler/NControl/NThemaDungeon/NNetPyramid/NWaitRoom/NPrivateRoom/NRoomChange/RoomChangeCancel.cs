/*
 * Hides the private room's room-change confirmation by deactivating RoomChangeObject, undoing what
 * the RoomChange button showed; no request is sent.
 */
using NGameObject.NObject;
using NGameObject.NControl.NThemaDungeon.NNetPyramid.NWaitRoom;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NWaitRoom.NPrivateRoom.NRoomChange
{
	public class RoomChangeCancel : NBase.NObject.IHandler
	{
		public RoomChangeCancel( )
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
			NGameObject.NControl.NThemaDungeon.NNetPyramid.NWaitRoom.PrivateRoom control = Static.Instance.Field.NetPyramidWaitRoom.Control.PrivateRoom;
			control.RoomChangeObject.SetActive(false);
		}
	}
}
