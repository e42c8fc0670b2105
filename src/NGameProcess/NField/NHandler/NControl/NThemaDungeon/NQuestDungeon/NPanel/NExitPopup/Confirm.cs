/*
 * Exits the quest dungeon. It leaves any party, switches the main UI, requests the return position
 * and closes the panel. These are the net pyramid exit steps without closing a main interface
 * panel.
 */
using NGameProcess.NField.NFunction.NThemaDungeon.NQuestDungeon;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NQuestDungeon.NPanel.NExitPopup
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
			if (user.Property.Player.Party != null)
			{
				Logic.NPerform.NGame.NParty.CQ_Leave.Send();
			}
			NGameProcess.NField.NFunction.NUI.MainInterface.ChangeMainUI(false);
			Logic.NPerform.NGame.NThemaDungeon.QA_ReturnPosition.Send();
			Panel.Close();
		}
	}
}
