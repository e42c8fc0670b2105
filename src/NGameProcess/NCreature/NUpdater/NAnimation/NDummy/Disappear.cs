/*
 * Always returns "Disappear" and refreshes the vertical-animation flag.
 */
namespace NGameProcess.NCreature.NUpdater.NAnimation.NDummy
{
	using NGameObject.NObject;

	internal class Disappear : IAnimation
	{
		public void UpdateAction(Creature creature, int tick, bool direction, out string name)
		{
			name = "Disappear";
			Common.SetVerticalAnimation(creature);
		}
	}
}
