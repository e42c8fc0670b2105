/*
 * Opens the quest menu on release, passing null as the task instead of a selected quest's task.
 */
namespace NGameProcess.NField.NHandler.NControl.NQuestAlarm
{
	public class Empty : NBase.NObject.IHandler
	{
		public void OnDown()
		{

		}
		public void OnLongDown()
		{

		}
		public void OnHover()
		{

		}
		public void OnUp()
		{
			NGameProcess.NField.NFunction.QuestMenu.Open(null);
		}
	}
}
