/*
 * Supplies the minimum damage of one sub-hit of the attack a totem's buff makes. The hit's totem
 * leads to its dummy, and the dummy's totem buff leads to the process BuffProcess picks among
 * those with an attack. That attack's result is then indexed by subHitOrder.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The minimum damage of the sub-hit of the attack the totem's buff makes.
    /// </summary>
    class HitCalculateTotemBuffAttackDamageMinimum : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "HitCalculateTotemBuffAttackDamageMinimum";
            }
        }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var calculate = Hit(skill, stateOrder, hitOrder);
            // Each link in the chain may be absent, and any gap ends the read with null.
            if (null == calculate || calculate.Totem.Null || null == calculate.Totem.Dummy) return null;
            var process = BuffProcess(calculate.Totem.Dummy.Totem.Buff, p => null != p.Attack);
            return (null == process) ? null : DamageMinimum(Hit(process.Attack.Result, subHitOrder));
        }
    }
}
