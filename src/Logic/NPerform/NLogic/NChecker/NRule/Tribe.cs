/*
 * A battle rule strategy that calls two agents enemies when the first agent's tribe lists the
 * second agent's tribe in its Enemy collection.
 */
using System;
using Logic.NFeature;


namespace Logic.NPerform.NLogic.NChecker.NRule
{
    class Tribe : IStrategy
    {
        #region Lifetime

        public Tribe()
        {
        }

        #endregion

        #region Property

        public string Type
        {
            get { return "Tribe"; }
        }

        #endregion

        public bool IsEnemy(IAgent actorA, IAgent actorB)
        {
        	if (actorA.Property.Actor == null)
        	{
        		return false;
        	}
        	if (actorB.Property.Actor == null)
        	{
	        	return false;
        	}

            Logic.NTable.NFlyweight.NBattle.Tribe.Flyweight tribeA = actorA.Property.Actor.Flyweight.Tribe;
            Logic.NTable.NFlyweight.NBattle.Tribe.Flyweight tribeB = actorB.Property.Actor.Flyweight.Tribe;
            
            // Only actorA's list is searched, so the test is one-way. If tribe X lists Y but Y
            // lists nothing, IsEnemy(x, y) is true and IsEnemy(y, x) is false. An empty list gives
            // false.
            foreach (Logic.NTable.NFlyweight.NBattle.Tribe.Flyweight.EnemyElement i in tribeA.Enemy)
            {
                if (i.Tribe.Flyweight == tribeB)
                    return true;
            }
            
            return false;
        }
    }
}
