/*
 * Quest activation strategy for tasks the player starts on their own. Only CanSelf returns true.
 * CanTalk and CanRemote always return false, whatever task or dummy is passed, and Update does
 * nothing.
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
	class Self : IStrategy
	{
		public Self()
		{
		}

		public string Type { get { return "Self"; } }

		public bool CanTalk( Task.BinaryFlyweight taskFlyweight, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyFlyweight )
		{
			// The dummy argument is ignored, so no dummy ever offers this task through talk.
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

		public void Update( NGameObject.NObject.NField.Agent agent, Task.BinaryFlyweight taskFlyweight )
		{
		}
	}
}
