using Logic.NTable.NFlyweight.NQuest;

namespace NGameProcess.NField.NFunction.NStrategy.NQuest.NCondition
{
	class Job : IStrategy
	{
		public Job()
		{
		}

		public string Type { get { return "Job"; } }

		/// <summary>
		/// The player's job is the condition's job code.
		/// </summary>
		public bool CheckCondition( Task.BinaryFlyweight taskFlyweight )
		{
			return Logic.Static.Entity.User.Property.Player.Job.Code.Value == taskFlyweight.Condition.Job;
		}
	}
}
