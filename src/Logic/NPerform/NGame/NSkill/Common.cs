/*
 * Works out an activator's move time for the current user, in rising priority. MovementTimeLength
 * is the default, SubMovementTimeLength applies when non-negative with the AttackSpeed option on,
 * and OptionalMoveTimeLength wins when present and its condition holds.
 */
using BinaryFlyweight = Logic.NTable.NFlyweight.NBattle.Activator.BinaryFlyweight;
using Type = Logic.NTable.NSubFlyweight.Option.Type;

namespace Logic.NPerform.NGame.NSkill
{
	public static class Common
	{
		public static int GetActivatorMoveTimeLength(BinaryFlyweight activator)
		{
			int defaultTime = activator.MovementTimeLength;

			//감전이랑 같지만 감전이랑.. NType등으로 분리하면 오류 발생
			if (0 <= activator.SubMovementTimeLength && Static.Entity.User.Property.Battler.Option.GetBoolean(Type.EBoolean.AttackSpeed))
			{
				defaultTime = activator.SubMovementTimeLength;
			}

			if (!activator.OptionalMoveTimeLength.Null 
				&& Static.Entity.User.Property.Battler.Option.GetBoolean(activator.OptionalMoveTimeLength.eCondition))
			{
				return activator.OptionalMoveTimeLength.Value;
			}

			return defaultTime;
		}
	}	
}
