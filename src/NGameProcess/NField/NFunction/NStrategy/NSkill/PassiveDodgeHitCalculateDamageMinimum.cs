/*
 * Supplies the minimum damage of a hit of the skill's passive dodge, found through the passive
 * process with a dodge and the hit at hitOrder of the dodge's result.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The minimum damage of the hit of the passive dodge.
    /// </summary>
    class PassiveDodgeHitCalculateDamageMinimum : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "PassiveDodgeHitCalculateDamageMinimum";
            }
        }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var process = PassiveProcess(skill, p => null != p.Dodge);
            // A skill with no dodge process gives null.
            return (null == process) ? null : DamageMinimum(Hit(process.Dodge.Result, hitOrder));
        }
    }
}
