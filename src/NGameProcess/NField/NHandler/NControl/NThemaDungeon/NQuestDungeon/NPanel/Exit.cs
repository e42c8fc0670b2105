/*
 * Shows the quest dungeon panel's exit popup on release. Its cancel handler hides the popup again,
 * and its confirm handler performs the exit.
 */
using NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid;


namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NQuestDungeon.NPanel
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
			field.QuestDungeonPanel.Control.ExitPopup.SetActive(true);
		}
	}
}
