using Logic.NTable.NFlyweight.NQuest;

namespace NGameProcess.NField.NFunction.NStrategy.NQuest.NCondition
{
	class Class : IStrategy
	{
		public Class()
		{
		}

		public string Type { get { return "Class"; } }

		/// <summary>
		/// The player's job belongs to the condition's class code.
		/// </summary>
		public bool CheckCondition( Task.BinaryFlyweight taskFlyweight )
		{
			return Logic.Static.Entity.User.Property.Player.Job.Class.Code == taskFlyweight.Condition.Class;
		}
	}
}
