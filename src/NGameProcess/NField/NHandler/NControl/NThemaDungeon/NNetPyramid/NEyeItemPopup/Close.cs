/*
 * Closes the net pyramid eye item popup when its close button is released; the other input
 * callbacks are empty.
 */
namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NEyeItemPopup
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
			NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid.EyeItemPopup.Close( );
		}
	}
}
