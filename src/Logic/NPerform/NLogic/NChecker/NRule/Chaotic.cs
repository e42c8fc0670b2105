/*
 * A battle rule strategy under which any two agents that both have a Player property count as
 * enemies.
 */
using System;
using Logic.NFeature;
using Logic.NPerform.NLogic.NChecker.NRule;

namespace Logic.NPerform.NLogic.NChecker.NRule
{
    class Chaotic : IStrategy
    {
        #region Lifetime

        public Chaotic()
        {
        }

        #endregion

        #region Property

        public string Type
        {
            get { return "Chaotic"; }
        }

        #endregion

        public bool IsEnemy(IAgent actorA, IAgent actorB)
        {
            // A missing Player on either agent gives false. The check is symmetric, so swapping
            // the agents gives the same answer.
            if (actorA.Property.Player == null)
            {
                return false;
            }
            if (actorB.Property.Player == null)
            {
                return false;
            }

            return true;
        }
    }
}
