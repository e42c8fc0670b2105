/*
 * Opens the quest menu for the quest selected in the quest alarm, and does nothing when no quest
 * is selected.
 */
namespace NGameProcess.NField.NHandler.NControl.NQuestAlarm
{
	public class Detail : NBase.NObject.IHandler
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
			NGameObject.NObject.Field instance = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.NMainInterface.QuestAlarm questAlarm = instance.MainInterface.Control.QuestAlarm;

			NGameObject.NObject.NField.Agent pc = instance.PC;

			if (null == questAlarm.SelectQuest)
			{
				return;
			}

			Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight taskFlyweight = null;
			ushort questIndex = questAlarm.SelectQuest.QuestIndex;
			Logic.NFeature.NProperty.Quest.Task task = null;
			// If the user has a task for this quest index, that task's flyweight is shown.
			// Otherwise the quest's RootTask is used.
			Logic.Static.Entity.User.Property.Quest.TaskTree.TryGetValue(questIndex, out task);

			if (null != task)
			{
				taskFlyweight = task.TaskFlyweight;
			}
			else
			{
				taskFlyweight = questAlarm.SelectQuest.RootTask;
			}
			// The chosen task flyweight is what QuestMenu.Open receives, never null here.
			NGameProcess.NField.NFunction.QuestMenu.Open(taskFlyweight);
		}
	}
}
