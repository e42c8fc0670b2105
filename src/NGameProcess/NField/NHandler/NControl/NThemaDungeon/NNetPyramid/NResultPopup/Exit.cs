/*
 * Exits the net pyramid from the result popup. It switches the main UI, requests the return
 * position and closes the popup, without the party leave done by the panel exit.
 */
using NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid;


namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NResultPopup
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
			NGameProcess.NField.NFunction.NUI.MainInterface.ChangeMainUI(false);
			Logic.NPerform.NGame.NThemaDungeon.QA_ReturnPosition.Send();
			ResultPopup.Close();
		}
	}
}
