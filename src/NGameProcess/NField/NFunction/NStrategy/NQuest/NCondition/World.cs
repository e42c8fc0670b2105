/*
 * Quest condition that passes only when the field's current world flyweight is the world the task
 * requires.
 */
using NGameObject.NObject;
using Swift.Infra.NFlyweight;
using Logic.NTable.NFlyweight;
using Logic.NTable.NFlyweight.NQuest;

namespace NGameProcess.NField.NFunction.NStrategy.NQuest.NCondition
{
	class World : IStrategy
	{
		public World()
		{
		}

		public string Type { get { return "World"; } }

		public bool CheckCondition( Task.BinaryFlyweight taskFlyweight )
		{
			// The flyweight objects themselves are compared, not an index or a name.
			if ( NGameObject.NObject.Static.Instance.Field.World.Flyweight.Logic != taskFlyweight.Condition.World )
			{
				return false;
			}

			return true;
		}
	}
}
