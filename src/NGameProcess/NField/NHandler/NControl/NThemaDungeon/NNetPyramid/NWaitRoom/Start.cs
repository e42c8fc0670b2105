/*
 * Sends the net pyramid start request QA_Start when the wait room's start button is released.
 */
using Logic.NPerform.NGame.NThemaDungeon.NNetPyramid;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NWaitRoom
{
	public class Start : NBase.NObject.IHandler
	{
		public Start( )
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
			QA_Start.Send();
		}
	}
}
