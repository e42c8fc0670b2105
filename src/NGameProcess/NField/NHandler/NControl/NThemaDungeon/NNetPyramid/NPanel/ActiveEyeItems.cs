/*
 * Opens the eye item popup on release for the panel's net pyramid entry and the panel's own mode
 * index, through EyeItemPopup.Open in the function layer.
 */
using NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NPanel
{
	public class ActiveEyeItems : NBase.NObject.IHandler
	{
		public ActiveEyeItems( )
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
			EyeItemPopup.Open( field.NetPyramidPanel.Flyweight.NetPyramid.Flyweight , field.NetPyramidPanel.ModeIndex );
		}
	}
}
