/*
 * Sends a quick-enter request for the quest dungeon entry and mode on screen, with true as the
 * third argument, then clears local quest dungeon state. The enterSend flag it shares with the
 * create handlers stops repeat sends, and a party member only gets a notice.
 */
using System;
using NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid;
using Logic.NPerform.NGame.NThemaDungeon.NNetPyramid;
using Logic.NFeature.NProperty;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NQuestDungeon.NQuestDungeon
{
	public class QuickEnter : NBase.NObject.IHandler
	{
		public QuickEnter( )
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
			// While any create or quick-enter request has the flag set, this press returns
			// immediately.
			if (themaDungeon.enterSend)
				return;
			
			if (Logic.Static.Entity.User.Property.Player.Party != null)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Netts_PartyEnter");
				return;
			}
				
			// The flag is set only after both guards pass, just before the indexes are read and
			// the request is sent.
			themaDungeon.enterSend = true;
			
			NGameObject.NObject.NField.NControl.NThemaDungeon.NQuestDungeon.QuestDungeon netPyramidTable = NGameObject.NObject.Static.Instance.Field.QuestDungeon;
			
			int realIndex = netPyramidTable.Flyweight.Index.Value ;
			int modeIndex = netPyramidTable.ModeIndex ;
			Logic.NPerform.NGame.NThemaDungeon.NQuestDungeon.QA_QuickEnter.Send(realIndex,modeIndex,true);
			Logic.Static.Entity.User.ThemaDungeon.QuestDungeon.Clear();
		}
	}
}
