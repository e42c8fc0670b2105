/*
 * Jump animation for dummies. A field actor gets its quest-change animation if one is set;
 * otherwise its dummy type strategy gives the agent's jump animation.
 */
namespace NGameProcess.NCreature.NUpdater.NAnimation.NDummy
{
	using BinaryFlyweight = Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight;
	using NField.NFunction.NStrategy.NDummyType;
	using NGameObject.NObject;

	internal class Jump : IAnimation
	{
		public void UpdateAction(Creature creature, int tick, bool direction, out string name)
		{
			BinaryFlyweight dummyFlyweight = null;

			NGameObject.NObject.NCreature.Actor.Field field = creature.Actor as NGameObject.NObject.NCreature.Actor.Field;
			if (null != field)
			{
				if (false == string.IsNullOrEmpty(field.QuestChangeAnimation))
				{
					name = field.QuestChangeAnimation;
					return ;
				}
				
				dummyFlyweight = field.Agent.LogicAgent.Property.Dummy.Flyweight;

				IStrategy strategy = field.Agent.LogicAgent.Property.Dummy.Flyweight.Type as IStrategy;
				strategy.GetJumpAnimation(field.Agent, out name);
				
				return ;
			}

			
			// Any actor that is not a field actor, such as a UI dummy, gets an empty name, and
			// only the vertical flag is updated.
			name = string.Empty;
			Common.SetVerticalAnimation(creature);
		}
	}
}
