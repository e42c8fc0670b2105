/*
 * Requests creation of a quest dungeon room for the entry and mode on screen. It shares the
 * enterSend flag and the party check with the net pyramid create and quick-enter handlers. A
 * pending request from any of them therefore blocks this one.
 */
using System;
using Logic.NFeature.NProperty;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NQuestDungeon.NQuestDungeon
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
			if (themaDungeon.enterSend)
				return;
			
			if (Logic.Static.Entity.User.Property.Player.Party != null)
			{
				// Party members are turned away before the flag is set, so they can try again
				// after leaving the party.
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Netts_PartyEnter");
				return;
			}
				
			themaDungeon.enterSend = true;			
			
			NGameObject.NObject.NField.NControl.NThemaDungeon.NQuestDungeon.QuestDungeon netPyramidTable = NGameObject.NObject.Static.Instance.Field.QuestDungeon;
			
			int realIndex = netPyramidTable.Flyweight.Index.Value ;
			int modeIndex = netPyramidTable.ModeIndex ;
			Logic.NPerform.NGame.NThemaDungeon.NQuestDungeon.QA_Create.Send(realIndex,modeIndex);
			
			// Local quest dungeon state is cleared once the request has been sent.
			Logic.Static.Entity.User.ThemaDungeon.QuestDungeon.Clear();
		}
	}
}
