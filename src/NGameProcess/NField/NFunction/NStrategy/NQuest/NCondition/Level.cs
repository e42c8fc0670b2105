/*
 * Quest condition that passes when the current player's level lies within the task's level range.
 */
using NGameObject.NObject;
using Swift.Infra.NFlyweight;
using Logic.NTable.NFlyweight;
using Logic.NTable.NFlyweight.NQuest;

namespace NGameProcess.NField.NFunction.NStrategy.NQuest.NCondition
{
	class Level : IStrategy
	{
		public Level()
		{
		}

		public string Type { get { return "Level"; } }

		public bool CheckCondition( Task.BinaryFlyweight taskFlyweight )
		{
			int level = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
			// The minimum is inclusive, so MinLevel 10 accepts level 10.
			if ( level < taskFlyweight.Condition.MinLevel ) { return false; }
			// A MaxLevel of zero or less means there is no upper limit. With MaxLevel 0, level 50
			// passes; with MaxLevel 30, level 50 fails.
			if ( 0 < taskFlyweight.Condition.MaxLevel && level > taskFlyweight.Condition.MaxLevel ) { return false; }
			return true;
		}
	}
}
