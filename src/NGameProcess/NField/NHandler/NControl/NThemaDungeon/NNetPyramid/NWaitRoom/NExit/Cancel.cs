/*
 * Hides the wait room exit confirmation on release by deactivating ExitObject, so the player stays
 * in the room.
 */
using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NWaitRoom.NExit
{
	public class Cancel : NBase.NObject.IHandler
	{
		public Cancel( )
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
			field.NetPyramidWaitRoom.Control.ExitObject.SetActive(false);
		}
	}
}
