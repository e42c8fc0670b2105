/*
 * Takes the same walk as the minimum damage strategy, through the hit's buff to a buff process
 * with an Attack and then to the sub-hit at subHitOrder. It reads the damage ratio in per-mille,
 * so 1500 stands for 1.5 times.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The damage ratio of the sub-hit of the hit's buff attack.
    /// </summary>
    class HitCalculateBuffAttackBuffAttackDamagePermill : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "HitCalculateBuffAttackBuffAttackDamagePermill";
            }
        }

        protected override EFormat Format { get { return EFormat.Permill; } }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var process = BuffProcess(HitBuff(Hit(skill, stateOrder, hitOrder)), p => null != p.Attack);
            // A missing process yields null before the sub-hit lookup.
            return (null == process) ? null : DamagePermill(Hit(process.Attack.Result, subHitOrder));
        }
    }
}
