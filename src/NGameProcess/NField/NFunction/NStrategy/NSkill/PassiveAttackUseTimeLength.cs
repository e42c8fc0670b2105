/*
 * Supplies, formatted in seconds, the use time length of the skill's passive attack, taken from
 * the passive process that carries an attack.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The time the passive attack can be used in.
    /// </summary>
    class PassiveAttackUseTimeLength : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "PassiveAttackUseTimeLength";
            }
        }

        protected override EFormat Format { get { return EFormat.Second; } }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var process = PassiveProcess(skill, p => null != p.Attack);
            // A skill with no passive attack gives null, and the indexes passed in are ignored.
            return (null == process) ? (int?)null : process.Attack.UseTimeLength;
        }
    }
}
