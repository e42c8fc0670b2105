/*
 * Hides the net pyramid panel's exit popup on release, reversing the panel's exit button, without
 * sending anything.
 */
namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NPanel.NExitPopup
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
			field.NetPyramidPanel.Control.ExitPopup.SetActive(false);
		}
	}
}
