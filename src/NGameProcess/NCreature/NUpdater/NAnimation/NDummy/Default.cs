/*
 * Base animation for dummies. A field actor gets its quest-change animation if one is set;
 * otherwise the strategy of its dummy flyweight type gives the agent's base animation. A UI dummy
 * gets its quest-change animation or the strategy's "Stand" animation.
 */
namespace NGameProcess.NCreature.NUpdater.NAnimation.NDummy
{
	using BinaryFlyweight = Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight;
	using NField.NFunction.NStrategy.NDummyType;
	using NGameObject.NObject;
	using NGameObject.NObject.NCreature;
	using static NGameObject.NObject.NCreature.Actor;

	internal class Default : IAnimation
	{
		public void UpdateAction(Creature creature, int tick, bool direction, out string name)
		{
			BinaryFlyweight dummyFlyweight = null;

			NGameObject.NObject.NCreature.Actor.Field field = creature.Actor as NGameObject.NObject.NCreature.Actor.Field;
			if (null != field)
			{
				dummyFlyweight = field.Agent.LogicAgent.Property.Dummy.Flyweight;
				if (false == string.IsNullOrEmpty(field.QuestChangeAnimation))
				{
					name = field.QuestChangeAnimation;
					return ;
				}
				
				IStrategy strategy = field.Agent.LogicAgent.Property.Dummy.Flyweight.Type as IStrategy;
				strategy.GetBaseAnimation(field.Agent, out name);
				return ;
			}
			else
			{
				UIDummy uiDummy = creature.Actor as UIDummy;
				if (null != uiDummy)
				{
					if (false == string.IsNullOrEmpty(uiDummy.QuestChangeAnimation))
					{
						name = uiDummy.QuestChangeAnimation;
						return ;
					}
					
					IStrategy strategy = uiDummy.DummyFlyweight.Type as IStrategy;
					strategy.GetAnimation("Stand", out name);
					return ;
				}
			}
			
			// Only an actor that is neither a field actor nor a UI dummy reaches this point. This
			// is the only path here that updates the vertical-animation flag.
			name = string.Empty;
			Common.SetVerticalAnimation(creature);
		}
	}
}
