using Logic.NTable.NFlyweight.NQuest;

namespace NGameProcess.NField.NFunction.NStrategy.NQuest.NCondition
{
	class PreQuest : IStrategy
	{
		public PreQuest()
		{
		}

		public string Type { get { return "PreQuest"; } }

		/// <summary>
		/// The quest named by the condition's code is finished; an empty code sets no quest.
		/// </summary>
		public bool CheckCondition( Task.BinaryFlyweight taskFlyweight )
		{
			string code = taskFlyweight.Condition.PreQuest;
			if ( string.IsNullOrEmpty( code ) ) { return true; }

			Task.BinaryFlyweight quest = Task.Static.Instance.BinaryParentContainer.SearchCode( code );
			return null != quest && Logic.Static.Entity.User.Property.Quest.HistoryTree.ContainsKey( quest.QuestIndex );
		}
	}
}
