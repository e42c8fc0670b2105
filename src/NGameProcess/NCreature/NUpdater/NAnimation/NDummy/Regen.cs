/*
 * Returns RegenInfo's animation name, or an empty name without RegenInfo; the vertical flag is
 * refreshed either way.
 */
namespace NGameProcess.NCreature.NUpdater.NAnimation.NDummy
{
	using NGameObject.NObject;

	internal class Regen : IAnimation
	{
		public void UpdateAction(Creature creature, int tick, bool direction, out string name)
		{
			name = string.Empty;
			if (null != creature.RegenInfo)
			{
				name = creature.RegenInfo.AnimName;
			}
			
			Common.SetVerticalAnimation(creature);
		}
	}
}
