/*
 * Mirrors the left mode button by passing ModeIndex plus one to SetMode, so mode 1 requests mode
 * 2; no upper bound is checked here.
 */
using NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NNetPyramid
{
	public class RightMode : NBase.NObject.IHandler
	{
		public RightMode( )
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
			
			int modeIndex = field.NetPyramid.ModeIndex ;
			modeIndex++ ;
			NetPyramid.SetMode(modeIndex);
		}
	}
}
