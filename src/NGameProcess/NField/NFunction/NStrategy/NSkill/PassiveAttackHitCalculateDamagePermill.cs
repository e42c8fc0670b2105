/*
 * Supplies, in permill format, the damage ratio of a hit of the skill's passive attack. The hit is
 * found through the passive process that holds an attack, at hitOrder of that attack's result.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The damage ratio of the hit of the passive attack.
    /// </summary>
    class PassiveAttackHitCalculateDamagePermill : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "PassiveAttackHitCalculateDamagePermill";
            }
        }

        protected override EFormat Format { get { return EFormat.Permill; } }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var process = PassiveProcess(skill, p => null != p.Attack);
            // With no such passive process, the value is null.
            return (null == process) ? null : DamagePermill(Hit(process.Attack.Result, hitOrder));
        }
    }
}
