/*
 * Flyweight strategy that adds an IsEnemy test for a pair of agents.
 */
using Logic.NFeature;

namespace Logic.NPerform.NLogic.NChecker.NRule
{
    internal interface IStrategy : Swift.Infra.NFlyweight.IStrategy
    {
        bool IsEnemy(IAgent actorA, IAgent actorB);
    }
}
