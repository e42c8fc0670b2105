/*
 * Shows the net pyramid panel's exit popup on release. The popup's confirm handler performs the
 * exit, and its cancel handler hides the popup again.
 */
using NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid;


namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NPanel
{
	public class Exit : NBase.NObject.IHandler
	{
		public Exit( )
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
			field.NetPyramidPanel.Control.ExitPopup.SetActive(true);
		}
	}
}
