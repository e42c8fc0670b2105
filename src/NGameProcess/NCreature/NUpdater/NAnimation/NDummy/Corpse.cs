/*
 * Returns CorpseInfo's animation name. The name is empty when there is no CorpseInfo or when that
 * animation is already the memento's current one.
 */
namespace NGameProcess.NCreature.NUpdater.NAnimation.NDummy
{
	using NGameObject.NObject;

	internal class Corpse : IAnimation
	{
		public void UpdateAction(Creature creature, int tick, bool direction, out string name)
		{
			name = string.Empty;
			if(null == creature.CorpseInfo)
			{
				return ;
			}
			
			if(true == creature.Memento.AnimationName.Equals(creature.CorpseInfo.AnimName))
			{
				return ;
			}
			
			name = creature.CorpseInfo.AnimName;
			Common.SetVerticalAnimation(creature);
		}
	}
}
