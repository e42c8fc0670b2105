/*
 * Moves the net pyramid mode one step down by passing ModeIndex minus one to SetMode. For example,
 * 2 becomes 1 and 0 becomes -1, and no range check is made here.
 */
using NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid;
using Logic.NFeature.NProperty;
using Logic.NPerform.NGame.NThemaDungeon.NNetPyramid;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NNetPyramid
{
	public class LeftMode : NBase.NObject.IHandler
	{
		public LeftMode( )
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
			modeIndex-- ;
			NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid.NetPyramid.SetMode(modeIndex);
		}
	}
}
