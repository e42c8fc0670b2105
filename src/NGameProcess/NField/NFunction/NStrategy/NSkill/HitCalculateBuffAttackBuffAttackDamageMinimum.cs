/*
 * Walks from the skill to the hit at stateOrder and hitOrder, then to its buff and to a buff
 * process that has an Attack. It then reads the minimum damage of the attack result's sub-hit at
 * subHitOrder.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The minimum damage of the sub-hit of the hit's buff attack.
    /// </summary>
    class HitCalculateBuffAttackBuffAttackDamageMinimum : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "HitCalculateBuffAttackBuffAttackDamageMinimum";
            }
        }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var process = BuffProcess(HitBuff(Hit(skill, stateOrder, hitOrder)), p => null != p.Attack);
            // A missing process yields null; otherwise DamageMinimum decides the value.
            return (null == process) ? null : DamageMinimum(Hit(process.Attack.Result, subHitOrder));
        }
    }
}
