/*
 * Closes the quest dungeon screen on release through QuestDungeon.Close in the function layer; the
 * other input callbacks are empty.
 */
using NGameProcess.NField.NFunction.NThemaDungeon.NQuestDungeon;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NQuestDungeon.NQuestDungeon
{
	public class Close : NBase.NObject.IHandler
	{
		public Close( )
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
			NGameProcess.NField.NFunction.NThemaDungeon.NQuestDungeon.QuestDungeon.Close( );
		}
	}
}
