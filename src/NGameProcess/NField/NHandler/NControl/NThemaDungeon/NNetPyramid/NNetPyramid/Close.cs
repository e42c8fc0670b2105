/*
 * Closes the net pyramid screen on release through NetPyramid.Close; the other input callbacks
 * take no action.
 */
namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NNetPyramid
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
			NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid.NetPyramid.Close( );
		}
	}
}
