/*
 * Relation strategy that lets a hit select a target only when it passes several checks. The target
 * must be a monster whose client dummy table grade is Boss and an enemy of the attacker. It must
 * also have a field object and be either alive or dead within the dead selection time. The checks
 * run in order, and the first one that fails returns false.
 */
using System;

namespace NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NRelative
{
    /// <summary>
    /// Selects only enemy monsters of the Boss grade, alive or only recently dead.
    /// </summary>
    public class BossMonster : IRelative, Swift.Infra.NFlyweight.IStrategy
    {
        public string Type
        {
            get
            {
                return "BossMonster";
            }
        }

        public bool CanSelect(
            UInt64 tick,
            Logic.NFeature.IAgent agent,
            Logic.NFeature.IAgent target)
        {
            Logic.NFeature.NAgent.Monster monster = target as Logic.NFeature.NAgent.Monster;
            if (monster == null)
            {
                return false;
            }

            // The grade lives in the client dummy table, as the target detector reads it.
            ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy = monster.Property.Dummy.Flyweight.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
            if (dummy == null || "Boss" != dummy.Monster.Grade)
            {
                return false;
            }

            if (!Common.IsEnemy(agent, target))
            {
                return false;
            }

            NGameObject.NObject.NField.Agent objTarget = target.Pair as NGameObject.NObject.NField.Agent;
            if (objTarget == null)
            {
                return false;
            }

            // A dead boss stays selectable until DeadTick plus DeadSelectionTimeLength. For
            // example, dying at tick 1000 with a length of 500, it is still selected at tick 1500
            // and dropped at tick 1501.
            if (objTarget.ActionNew.IsDead && (UInt64)((Int64)objTarget.ActionNew.DeadTick + Logic.NConfig.Static.NLogic.Battle.DeadSelectionTimeLength) < tick)
            {
                return false;
            }

            return true;
        }
    }
}
