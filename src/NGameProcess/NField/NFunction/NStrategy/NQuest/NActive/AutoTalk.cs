using Logic.NTable.NFlyweight.NQuest;

namespace NGameProcess.NField.NFunction.NStrategy.NQuest.NActive
{
	/// <summary>
	/// Like Talk, a task handled by talking to the dummy set on the task; navigation does not
	/// route to that dummy when it is already in the same world, the talk then starts by itself.
	/// </summary>
	class AutoTalk : IStrategy
	{
		public AutoTalk()
		{
		}

		public string Type { get { return "AutoTalk"; } }

		public bool CanTalk( Task.BinaryFlyweight taskFlyweight, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyFlyweight )
		{
			// A task without a dummy is talked to by no one.
			if ( null == taskFlyweight.Active.DummyCode ) { return false; }
			return taskFlyweight.Active.DummyCode == dummyFlyweight;
		}

		public bool CanRemote( Task.BinaryFlyweight taskFlyweight )
		{
			return false;
		}

		public bool CanSelf( Task.BinaryFlyweight taskFlyweight )
		{
			return false;
		}

		/// <summary>
		/// As for Talk, nothing is updated per agent.
		/// </summary>
		public void Update( NGameObject.NObject.NField.Agent agent, Task.BinaryFlyweight taskFlyweight )
		{
		}
	}
}
