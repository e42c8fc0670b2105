using Logic.NTable.NFlyweight.NQuest;

namespace NGameProcess.NField.NFunction.NStrategy.NQuest.NCondition
{
	class IncompatibleQuest : IStrategy
	{
		public IncompatibleQuest()
		{
		}

		public string Type { get { return "IncompatibleQuest"; } }

		/// <summary>
		/// The quest named by the condition's code is neither running nor finished; an empty code
		/// or an unknown quest sets none.
		/// </summary>
		public bool CheckCondition( Task.BinaryFlyweight taskFlyweight )
		{
			Task.BinaryFlyweight quest = Task.Static.Instance.BinaryParentContainer.SearchCode( taskFlyweight.Condition.IncompatibleQuest );
			if ( null == quest ) { return true; }

			Logic.NFeature.NProperty.Quest property = Logic.Static.Entity.User.Property.Quest;
			return false == property.TaskTree.ContainsKey( quest.QuestIndex ) && false == property.HistoryTree.ContainsKey( quest.QuestIndex );
		}
	}
}
