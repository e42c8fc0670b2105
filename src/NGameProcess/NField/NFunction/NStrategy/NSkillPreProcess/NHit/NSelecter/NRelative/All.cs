using System;

namespace NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NRelative
{
    /// <summary>
    /// Selects characters and pets whether enemy or friend, the attacker included, as long as they
    /// are alive or only recently dead.
    /// </summary>
    public class All : IRelative, Swift.Infra.NFlyweight.IStrategy
    {
        public string Type
        {
            get
            {
                return "All";
            }
        }

        public bool CanSelect(
            UInt64 tick,
            Logic.NFeature.IAgent agent,
            Logic.NFeature.IAgent target)
        {
            // Enemy or friend, the rest of the test is the one both of those make.
            if (!Common.CanHitTargetSelected(target))
            {
                return false;
            }

            if (target.Property.Actor.Flyweight.Tribe == null)
            {
                return false;
            }

            NGameObject.NObject.NField.Agent objTarget = target.Pair as NGameObject.NObject.NField.Agent;
            if (objTarget == null)
            {
                return false;
            }

            if (objTarget.ActionNew.IsDead && (UInt64)((Int64)objTarget.ActionNew.DeadTick + Logic.NConfig.Static.NLogic.Battle.DeadSelectionTimeLength) < tick)
            {
                return false;
            }

            return true;
        }
    }
}
