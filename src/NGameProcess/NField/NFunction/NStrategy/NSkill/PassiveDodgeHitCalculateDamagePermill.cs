/*
 * Supplies, in permill format, the damage ratio of a hit of the skill's passive dodge, taken from
 * the passive process carrying a dodge and its result's hit at hitOrder.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The damage ratio of the hit of the passive dodge.
    /// </summary>
    class PassiveDodgeHitCalculateDamagePermill : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "PassiveDodgeHitCalculateDamagePermill";
            }
        }

        protected override EFormat Format { get { return EFormat.Permill; } }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var process = PassiveProcess(skill, p => null != p.Dodge);
            // A skill without a passive dodge gives null.
            return (null == process) ? null : DamagePermill(Hit(process.Dodge.Result, hitOrder));
        }
    }
}
