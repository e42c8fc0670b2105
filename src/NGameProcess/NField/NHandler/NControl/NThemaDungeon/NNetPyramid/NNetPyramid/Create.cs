/*
 * Sends a request to create a net pyramid room for the entry and mode shown on screen. A guard
 * lets one press send at most one request, and a player in a party gets a notice instead.
 */
using System;
using Logic.NFeature.NProperty;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NNetPyramid
{
	public class Create : NBase.NObject.IHandler
	{
		public Create( )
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
			ThemaDungeon themaDungeon = Logic.Static.Entity.User.ThemaDungeon;
			// enterSend stays true after a request is sent, so later presses return here for as
			// long as it remains set.
			if (themaDungeon.enterSend)
				return;
			
			// A party member sees the notice and returns before enterSend is set, so the button
			// still works after leaving the party.
			if (Logic.Static.Entity.User.Property.Player.Party != null)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Netts_PartyEnter");
				return;
			}
				
			themaDungeon.enterSend = true;			
			
			NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid.NetPyramid netPyramidTable = NGameObject.NObject.Static.Instance.Field.NetPyramid;
			
			// Both numbers come from the on-screen net pyramid object: the table entry's index and
			// the selected mode.
			int realIndex = netPyramidTable.Flyweight.Index.Value ;
			int modeIndex = netPyramidTable.ModeIndex ;
			Logic.NPerform.NGame.NThemaDungeon.NNetPyramid.QA_Create.Send(realIndex,modeIndex);
			
			// Local net pyramid state is cleared right after the request is sent.
			Logic.Static.Entity.User.ThemaDungeon.NetPyramid.Clear();
		}
	}
}
