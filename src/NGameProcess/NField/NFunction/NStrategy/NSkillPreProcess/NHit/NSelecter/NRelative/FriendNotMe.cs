/*
 * Relation strategy that accepts the same targets as Friend, except the attacker itself, which is
 * ruled out by reference before Friend is asked.
 */
using System;

namespace NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NRelative
{
    /// <summary>
    /// Selects what Friend selects, except the attacker itself.
    /// </summary>
    public class FriendNotMe : IRelative, Swift.Infra.NFlyweight.IStrategy
    {
        /// <summary>
        /// One Friend instance is kept per strategy and reused for every check.
        /// </summary>
        Friend friend = new Friend();

        public string Type
        {
            get
            {
                return "FriendNotMe";
            }
        }

        public bool CanSelect(
            UInt64 tick,
            Logic.NFeature.IAgent agent,
            Logic.NFeature.IAgent target)
        {
            if (agent == target)
            {
                return false;
            }

            return friend.CanSelect(tick, agent, target);
        }
    }
}
