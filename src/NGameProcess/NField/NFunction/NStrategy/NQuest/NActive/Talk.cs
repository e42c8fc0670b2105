/*
 * Quest activation strategy for tasks started by talking to a dummy. CanTalk is true only when the
 * task's active dummy code equals the given dummy flyweight. CanRemote and CanSelf always return
 * false, and Update does nothing.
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
	class Talk : IStrategy
	{
		public Talk()
		{
		}

		public string Type { get { return "Talk"; } }

		public bool CanTalk( Task.BinaryFlyweight taskFlyweight, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyFlyweight )
		{
			// Unlike Remote.CanTalk, no separate null check on the dummy code comes before this
			// comparison.
			if ( taskFlyweight.Active.DummyCode == dummyFlyweight )
			{
				return true;
			}

			return false;
		}

		public bool CanRemote( Task.BinaryFlyweight taskFlyweight )
		{
			return false;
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
