/*
 * Supplies how many times the skill's passive attack may be used, read straight from the attack of
 * the passive process PassiveProcess picks among those with one.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// How many times the passive attack can be used.
    /// </summary>
    class PassiveAttackMaxUseCount : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "PassiveAttackMaxUseCount";
            }
        }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var process = PassiveProcess(skill, p => null != p.Attack);
            // Null when the skill has no passive attack process.
            return (null == process) ? (int?)null : process.Attack.MaxUseCount;
        }
    }
}
