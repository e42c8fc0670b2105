/*
 * Supplies the minimum damage of a hit of the skill's passive attack. PassiveProcess picks the
 * passive process holding an attack, and hitOrder indexes that attack's result.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The minimum damage of the hit of the passive attack.
    /// </summary>
    class PassiveAttackHitCalculateDamageMinimum : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "PassiveAttackHitCalculateDamageMinimum";
            }
        }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var process = PassiveProcess(skill, p => null != p.Attack);
            // stateOrder is not used here; only hitOrder picks the hit.
            return (null == process) ? null : DamageMinimum(Hit(process.Attack.Result, hitOrder));
        }
    }
}
