using Logic.NTable.NFlyweight.NQuest;

namespace NGameProcess.NField.NFunction.NStrategy.NQuest.NCondition
{
	class Race : IStrategy
	{
		public Race()
		{
		}

		public string Type { get { return "Race"; } }

		/// <summary>
		/// The player's race is the condition's race code.
		/// </summary>
		public bool CheckCondition( Task.BinaryFlyweight taskFlyweight )
		{
			return Logic.Static.Entity.User.Property.Player.Job.Race.Value == taskFlyweight.Condition.Race;
		}
	}
}
