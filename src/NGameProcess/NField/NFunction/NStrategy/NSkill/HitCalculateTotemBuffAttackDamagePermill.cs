/*
 * Supplies, in permill format, the damage ratio of one sub-hit of the attack a totem's buff makes.
 * It follows the hit to its totem, then the dummy, then the buff process with an attack, and
 * finally that attack's result at subHitOrder.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The damage ratio of the sub-hit of the attack the totem's buff makes.
    /// </summary>
    class HitCalculateTotemBuffAttackDamagePermill : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "HitCalculateTotemBuffAttackDamagePermill";
            }
        }

        protected override EFormat Format { get { return EFormat.Permill; } }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var calculate = Hit(skill, stateOrder, hitOrder);
            // The totem entry or its dummy can be missing, and either gives null before the buff
            // is looked at.
            if (null == calculate || calculate.Totem.Null || null == calculate.Totem.Dummy) return null;
            var process = BuffProcess(calculate.Totem.Dummy.Totem.Buff, p => null != p.Attack);
            return (null == process) ? null : DamagePermill(Hit(process.Attack.Result, subHitOrder));
        }
    }
}
