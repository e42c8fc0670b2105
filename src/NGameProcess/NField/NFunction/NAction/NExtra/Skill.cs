/*
 * Tracks a skill as the agent's extra action and holds the shared extra-state updaters. Set builds
 * a skill record from the timing and identity fields of a given logic skill and attaches the
 * attack key. It runs the extra-change hook and then installs the record on agent.ActionNew.
 * Update reports the skill finished once the tick reaches EndTick.
 */
using System;

using Logic.NFeature.NProperty.NAction.NExtra;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NAgent;
using NPhysics.NMatrix;

namespace NGameProcess.NField.NFunction.NAction.NExtra
{
    public class Skill : IUpdater, IExtra
    {
        public Skill() { }

        public static void Set(NGameObject.NObject.NField.Agent agent,
                               Logic.NFeature.NProperty.NAction.NExtra.Skill logicSkill,
                               int attackKey)
        {
            // Only FromTick, EndTick, MarkerHandle, Index and Order are carried over from
            // logicSkill; the attack key comes from the caller instead.
            var skill = Logic.NFeature.NProperty.NAction.NExtra.Skill.Create(logicSkill.FromTick,
                                                                             logicSkill.EndTick,
                                                                             logicSkill.MarkerHandle,
                                                                             logicSkill.Index,
                                                                             logicSkill.Order);

            skill.AttackKey = attackKey;
            // The change hook runs before SetExtra, while the previous extra state is still
            // installed on the action.
            NGameProcess.NField.NFunction.Common.OnChangeExtraAction(agent, skill);
            agent.ActionNew.SetExtra(skill,
                                     Static.Skill);
        }

        public ExtraAfter Update(ulong tick, NGameObject.NObject.NField.Agent agent)
        {
            var skill = agent.ActionNew.Stock.Extra as Logic.NFeature.NProperty.NAction.NExtra.Skill;
            // The skill ends exactly at EndTick: with EndTick 5000, tick 4999 continues and tick
            // 5000 finishes.
            if(skill.EndTick > tick)
            {
                var after = new ExtraAfter(false);
                return after;
            }
            else
            {
                var after = new ExtraAfter(true);
                return after;
            }
        }
    }

    /// <summary>
    /// Shared updater instances for the extra states; each Set method registers one of these with
    /// SetExtra.
    /// </summary>
    public static class Static
    {
        private static Dead dead = new Dead();
        private static Normal normal = new Normal();
        private static Skill skill = new Skill();
        private static Ride ride = new Ride();
        private static Wings wings = new Wings();

        public static Dead    Dead   { get { return dead;   } }
        public static Normal  Normal { get { return normal; } }
        public static Skill   Skill  { get { return skill;  } }
        public static Ride    Ride   { get { return ride;   } }
        public static Wings   Wings  { get { return wings;  } }
    }
}
