/*
 * Sets VerticalAnimation to true only for a field actor whose agent is not jumping and stands on
 * vertical terrain; every other actor gets false.
 */
namespace NGameProcess.NCreature.NUpdater
{
	using NGameObject.NObject;
	using NGameObject.NObject.NCreature;
	
	public class Common
	{
		public static void SetVerticalAnimation(Creature creature)
		{
			creature.VerticalAnimation = false;
			
			NGameObject.NObject.NCreature.Actor.Field field = creature.Actor as NGameObject.NObject.NCreature.Actor.Field;
			if ((null != field) && (false == field.Agent.ActionNew.IsJumping) &&
			(true == field.Agent.ActionNew.Walker.Terrain.IsVertical))
			{
				creature.VerticalAnimation = true;
			}
		}
	}
}
