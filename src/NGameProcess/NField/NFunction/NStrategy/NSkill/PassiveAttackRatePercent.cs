/*
 * Supplies, as a percent, the chance of the skill's passive attack, taken from the attack of the
 * passive process that has one.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The chance of the passive attack.
    /// </summary>
    class PassiveAttackRatePercent : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "PassiveAttackRatePercent";
            }
        }

        protected override EFormat Format { get { return EFormat.Percent; } }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var process = PassiveProcess(skill, p => null != p.Attack);
            // The state, hit and element indexes play no part; only the passive process matters.
            return (null == process) ? (int?)null : process.Attack.RatePercent;
        }
    }
}
