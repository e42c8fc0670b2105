/*
 * Handler for the net pyramid panel's life point control; all four of its input callbacks have
 * empty bodies.
 */
namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NPanel
{
	public class ActiveLifePoint : NBase.NObject.IHandler
	{
		public ActiveLifePoint( )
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
		}
	}
}
