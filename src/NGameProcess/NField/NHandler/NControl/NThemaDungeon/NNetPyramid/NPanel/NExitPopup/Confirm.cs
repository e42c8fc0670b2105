/*
 * Exits the net pyramid from the panel's exit popup. It leaves any party, switches the main UI and
 * requests the return position. It then closes both the panel and the main interface's net pyramid
 * panel.
 */
using NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid;


namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NPanel.NExitPopup
{
	public class Confirm : NBase.NObject.IHandler
	{
		public Confirm( )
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
			Logic.NFeature.User user = Logic.Static.Entity.User;	
			// A party leave is requested only when the player is in a party.
			if (user.Property.Player.Party != null)
			{
				Logic.NPerform.NGame.NParty.CQ_Leave.Send();
			}
				
			NGameProcess.NField.NFunction.NUI.MainInterface.ChangeMainUI(false);
			Logic.NPerform.NGame.NThemaDungeon.QA_ReturnPosition.Send();
			Panel.Close();
			NGameProcess.NField.NFunction.NUI.NMainInterface.NetPyramidPanel.Close();
		}
	}
}
