/*
 * Sends CN_TimeExtend for the public wait room on release; no condition is checked before sending.
 */
using Logic.NPerform.NGame.NThemaDungeon;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NWaitRoom.NPublicRoom
{
	public class Extend : NBase.NObject.IHandler
	{
		public Extend( )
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
			Logic.NPerform.NGame.NThemaDungeon.CN_TimeExtend.Send();
		}
	}
}
