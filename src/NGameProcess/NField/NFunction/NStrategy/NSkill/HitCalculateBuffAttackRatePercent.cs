/*
 * Reads the chance, as a percent, that the buff on the hit at stateOrder and hitOrder sets off its
 * attack. The rate sits on the buff process itself, so no sub-hit is looked up. A missing hit,
 * buff or Attack process gives null.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The chance of the attack that the hit's buff makes.
    /// </summary>
    class HitCalculateBuffAttackRatePercent : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "HitCalculateBuffAttackRatePercent";
            }
        }

        protected override EFormat Format { get { return EFormat.Percent; } }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var process = BuffProcess(HitBuff(Hit(skill, stateOrder, hitOrder)), p => null != p.Attack);
            return (null == process) ? (int?)null : process.Attack.RatePercent;
        }
    }
}
