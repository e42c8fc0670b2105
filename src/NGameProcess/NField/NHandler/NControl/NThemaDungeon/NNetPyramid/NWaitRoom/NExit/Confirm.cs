/*
 * Leaves the wait room once exit is confirmed. The return position request is sent first, and the
 * room is then closed through WaitRoom.Close.
 */
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NWaitRoom.NExit
{
	public class Confirm : NBase.NObject.IHandler
	{
		public Confirm( )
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
			NGameObject.NObject.NField.Agent agent = NGameObject.NObject.Static.Instance.Field.PC ;
			Logic.NPerform.NGame.NThemaDungeon.QA_ReturnPosition.Send();
			WaitRoom.Close();
		}
	}
}
