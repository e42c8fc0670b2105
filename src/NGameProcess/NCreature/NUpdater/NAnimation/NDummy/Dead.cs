/*
 * Returns DeadInfo's animation name. The name is empty when there is no DeadInfo or when that
 * animation is already the memento's current one.
 */
namespace NGameProcess.NCreature.NUpdater.NAnimation.NDummy
{
	using NGameObject.NObject;

	internal class Dead : IAnimation
	{
		public void UpdateAction(Creature creature, int tick, bool direction, out string name)
		{
			name = string.Empty;
			if (null == creature.DeadInfo)
			{
				return ;
			}
			
			if (true == creature.Memento.AnimationName.Equals(creature.DeadInfo.AnimName))
			{
				return ;
			}
			
			name = creature.DeadInfo.AnimName;
			Common.SetVerticalAnimation(creature);
		}
	}
}
