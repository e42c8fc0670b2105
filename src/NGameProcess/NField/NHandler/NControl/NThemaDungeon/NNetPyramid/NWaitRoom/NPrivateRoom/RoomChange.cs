/*
 * Shows the private room's room-change confirmation and pushes its cancel button onto
 * StackBackButton, the same pattern the wait room exit button uses for its confirmation.
 */
using NGameObject.NObject;
using NGameObject.NControl.NThemaDungeon.NNetPyramid.NWaitRoom;
using NGameObject.NControl;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NWaitRoom.NPrivateRoom
{
	public class RoomChange : NBase.NObject.IHandler
	{
		public RoomChange( )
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
			control.RoomChangeObject.SetActive(true);
			
			StackBackButton.Push(control.BtnRoomChangeCancel);
		}
	}
}
