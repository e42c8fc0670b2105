
/*
 * Hides the quest dungeon panel's exit popup on release, so the player stays in the dungeon;
 * nothing is sent.
 */
namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NQuestDungeon.NPanel.NExitPopup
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
			field.QuestDungeonPanel.Control.ExitPopup.SetActive(false);
		}
	}
}
