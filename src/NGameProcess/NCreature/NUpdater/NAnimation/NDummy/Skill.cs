/*
 * Returns the animation name of the active skill's activator. Without a skill state it returns an
 * empty name and leaves the flag unchanged.
 */
namespace NGameProcess.NCreature.NUpdater.NAnimation.NDummy
{
	using NGameObject.NObject;
	using UnityEngine;

	internal class Skill : IAnimation
	{
		public void UpdateAction(Creature creature, int tick, bool direction, out string name)
		{
			name = string.Empty;
			if (null == creature.Actor.SkillState)
			{				
				return ;
			}

			name = creature.Actor.SkillState.Activator.AnimationName;
			Common.SetVerticalAnimation(creature);
		}
	}
}
