/*
 * Supplies the minimum damage of a hit of the skill a passive process uses. The process with a
 * UseSkill is picked, and hitOrder selects the hit of its result.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The minimum damage of the hit of the skill the passive uses.
    /// </summary>
    class PassiveUseSkillHitCalculateDamageMinimum : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "PassiveUseSkillHitCalculateDamageMinimum";
            }
        }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var process = PassiveProcess(skill, p => null != p.UseSkill);
            // No such process gives null; stateOrder is not used.
            return (null == process) ? null : DamageMinimum(Hit(process.UseSkill.Result, hitOrder));
        }
    }
}
