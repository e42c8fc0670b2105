using Logic.NTable.NFlyweight.NQuest;

namespace NGameProcess.NField.NFunction.NStrategy.NQuest.NActive
{
	/// <summary>
	/// Like Self, a task the player handles alone; it is offered without a talk, so navigation
	/// opens its dialog on the spot.
	/// </summary>
	class AutoSelf : IStrategy
	{
		public AutoSelf()
		{
		}

		public string Type { get { return "AutoSelf"; } }

		public bool CanTalk( Task.BinaryFlyweight taskFlyweight, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyFlyweight )
		{
			return false;
		}

		public bool CanRemote( Task.BinaryFlyweight taskFlyweight )
		{
			return false;
		}

		public bool CanSelf( Task.BinaryFlyweight taskFlyweight )
		{
			return true;
		}

		/// <summary>
		/// As for Self, nothing is updated per agent.
		/// </summary>
		public void Update( NGameObject.NObject.NField.Agent agent, Task.BinaryFlyweight taskFlyweight )
		{
		}
	}
}
