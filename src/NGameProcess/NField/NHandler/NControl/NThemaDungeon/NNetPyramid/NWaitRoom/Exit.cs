/*
 * Shows the wait room's exit confirmation and pushes its cancel button onto StackBackButton. The
 * NExit handlers then either hide the confirmation or return the player and close the room.
 */
using NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid;
using NGameObject.NObject;
using NGameObject.NControl;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NWaitRoom
{
	public class Exit : NBase.NObject.IHandler
	{
		public Exit( )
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
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			
			field.NetPyramidWaitRoom.Control.ExitObject.SetActive(true);
			StackBackButton.Push(field.NetPyramidWaitRoom.Control.Exit.CancelButton);
		}
	}
}
