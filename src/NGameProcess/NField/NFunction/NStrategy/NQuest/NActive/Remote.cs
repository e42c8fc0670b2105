/*
 * Quest activation strategy for tasks that can be handled remotely. CanRemote always returns true
 * and CanSelf always returns false. CanTalk is true only when the task names a dummy code equal to
 * the given dummy flyweight. Update does nothing.
 */
using NGameObject.NObject;
using Swift.Infra.NFlyweight;
using Logic.NTable.NFlyweight;
using Logic.NTable.NFlyweight.NQuest;
using NGameObject;
using Logic.NTable.NFlyweight.NDummy;
using Logic.NTable.NFlyweight.NWorld;
using Logic.NFeature.NProperty;

namespace NGameProcess.NField.NFunction.NStrategy.NQuest.NActive
{
	class Remote : IStrategy
	{
		public Remote()
		{
		}

		public string Type { get { return "Remote"; } }

		public bool CanTalk( Task.BinaryFlyweight taskFlyweight, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyFlyweight )
		{
			// A task with no dummy code answers false before any comparison is made.
			if ( null == taskFlyweight.Active.DummyCode ) { return false; }
			if ( taskFlyweight.Active.DummyCode == dummyFlyweight )
			{
				return true;
			}

			return false;
		}

		public bool CanRemote( Task.BinaryFlyweight taskFlyweight )
		{
			return true;
		}

		public bool CanSelf( Task.BinaryFlyweight taskFlyweight )
		{
			return false;
		}

		public void Update( NGameObject.NObject.NField.Agent agent, Task.BinaryFlyweight taskFlyweight )
		{
		}
	}
}
