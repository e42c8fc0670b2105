/*
 * Decides whether one agent is an enemy of another by asking each strategy in the battle rule of
 * actorA's world. The first strategy that answers true settles it.
 */
using System;
using Logic.NFeature;
using Logic.NPerform.NLogic.NChecker.NRule;

namespace Logic.NPerform.NLogic.NChecker
{
	public class Rule
	{
        #region Lifetime

        public Rule()
        {
        }

        #endregion

        public static bool IsEnemy(IAgent actorA, IAgent actorB)
        {
			// An agent is never its own enemy, whatever the rule elements say.
			if (actorA == actorB)
				return false;

			Logic.NTable.NFlyweight.NBattle.Rule.Flyweight flyweight = actorA.Property.World.Flyweight.BattleRule;

            foreach (Logic.NTable.NFlyweight.NBattle.Rule.Flyweight.TElement i in flyweight.Element)
            {
                NRule.IStrategy strategy = i.Type.Value as NRule.IStrategy;
                
                if (strategy.IsEnemy(actorA, actorB))
                    return true; 
            }

            // With no elements, or with none answering true, the result is false.
            return false;
        }
    }
}
