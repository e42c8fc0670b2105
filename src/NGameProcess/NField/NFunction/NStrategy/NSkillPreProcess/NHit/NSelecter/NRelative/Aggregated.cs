/*
 * Relative strategies that decide, through CanSelect, whether an agent may select a given target
 * for the hit selectors. Common holds the shared checks: only User and Pet agents can be selected,
 * and hostility is decided by the battle rules of the agent's world. Enemy and Friend run the same
 * chain of checks with opposite hostility tests, and None rejects every pair.
 */
using System;

namespace NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NRelative
{
    public static class Common
    {
        /// <summary>
        /// Every other agent type returns false, so Enemy and Friend never select it.
        /// </summary>
        public static bool CanHitTargetSelected(Logic.NFeature.IAgent agent)
        {
            if (agent.Type == Logic.NFeature.NAgent.Type.User)
            {
                return true;
            }

            if (agent.Type == Logic.NFeature.NAgent.Type.Pet)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// An agent is never its own enemy. Otherwise true as soon as any rule element reports
        /// hostility; an empty rule list gives false.
        /// </summary>
        public static bool IsEnemy(
            Logic.NFeature.IAgent agentA,
            Logic.NFeature.IAgent agentB)
        {
            if (agentA == agentB)
            {
                return false;
            }                     

            // The rules come from agentA's world only, so the result can depend on argument order.
            Logic.NTable.NFlyweight.NBattle.Rule.Flyweight ruleFlyweight = agentA.Property.World.Flyweight.BattleRule;
            foreach (Logic.NTable.NFlyweight.NBattle.Rule.Flyweight.TElement element in ruleFlyweight.Element)
            {
                Logic.NPerform.NLogic.NChecker.NRule.IStrategy ruleStrategy = element.Type.Value as Logic.NPerform.NLogic.NChecker.NRule.IStrategy;
                if (ruleStrategy.IsEnemy(agentA, agentB))
                {
                    return true;
                }
            }

            return false;
        }
    }

    public class Enemy : IRelative, Swift.Infra.NFlyweight.IStrategy
    {
        public string Type
        {
            get
            {
                return "Enemy";
            }
        }

        /// <summary>
        /// The target must be another agent, a User or Pet with a tribe, hostile by the world rules
        /// and backed by a field Agent pair, and if dead, still inside the selection window.
        /// </summary>
        public bool CanSelect(
            UInt64 tick,
            Logic.NFeature.IAgent agent,
            Logic.NFeature.IAgent target)
        {
            if (agent == target)
            {
                return false;
            }

            if (!Common.CanHitTargetSelected(target))
            {
                return false;
            }

            // 攻击对象是否有势力信息
            Logic.NTable.NFlyweight.NBattle.Tribe.Flyweight tribe = target.Property.Actor.Flyweight.Tribe;
            if (tribe == null)
            {
                return false;
            }

            // 攻击对象是否是敌人
            if (!Common.IsEnemy(agent, target))
            {
                return false;
            }

            NGameObject.NObject.NField.Agent objTarget = target.Pair as NGameObject.NObject.NField.Agent;
            if (objTarget == null)
            {
                return false;
            }

            // 攻击对象是否处于死亡捡蛋时间内
            if (objTarget.ActionNew.IsDead && (UInt64)((Int64)objTarget.ActionNew.DeadTick + Logic.NConfig.Static.NLogic.Battle.DeadSelectionTimeLength) < tick)
            {
                // A dead target stays selectable while tick is at most DeadTick +
                // DeadSelectionTimeLength. For example, DeadTick 1000 with a length of 300 allows
                // tick 1300 but not 1301.
                return false;
            }

            return true;
        }
    }

    public class Friend : IRelative, Swift.Infra.NFlyweight.IStrategy
    {
        public string Type
        {
            get
            {
                return "Friend";
            }
        }

        /// <summary>
        /// There is no self check: IsEnemy(agent, agent) is false, so an agent passes as its own
        /// friend when it is a User or Pet with a tribe and an Agent pair. This is what lets the
        /// Self selector pick the attacker.
        /// </summary>
        public bool CanSelect(
            UInt64 tick,
            Logic.NFeature.IAgent agent,
            Logic.NFeature.IAgent target)
        {
            if (!Common.CanHitTargetSelected(target))
            {
                return false;
            }

            // 攻击对象是否有势力信息
            Logic.NTable.NFlyweight.NBattle.Tribe.Flyweight tribe = target.Property.Actor.Flyweight.Tribe;
            if (tribe == null)
            {
                return false;
            }

            // 攻击对象是否是敌人
            if (Common.IsEnemy(agent, target))
            {
                return false;
            }

            NGameObject.NObject.NField.Agent objTarget = target.Pair as NGameObject.NObject.NField.Agent;
            if (objTarget == null)
            {
                return false;
            }

            // 攻击对象是否处于死亡捡蛋时间内
            if (objTarget.ActionNew.IsDead && (UInt64)((Int64)objTarget.ActionNew.DeadTick + Logic.NConfig.Static.NLogic.Battle.DeadSelectionTimeLength) < tick)
            {
                return false;
            }

            return true;
        }
    }

    public class None : IRelative, Swift.Infra.NFlyweight.IStrategy
    {
        public string Type
        {
            get
            {
                return "None";
            }
        }

        public bool CanSelect(
            UInt64 tick,
            Logic.NFeature.IAgent agent,
            Logic.NFeature.IAgent target)
        {
            // Every target is rejected, so selectors that gate on CanSelect add no contacts with
            // this relative.
            return false;
        }
    }
}
