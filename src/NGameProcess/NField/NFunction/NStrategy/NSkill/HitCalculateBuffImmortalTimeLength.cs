/*
 * Reads, in seconds, how long the Immortal process of the hit's buff lasts. The buff process is
 * found by the filter on p.Immortal. When none is found, Read returns null instead of reading the
 * field.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// How long the hit's buff keeps the user from dying.
    /// </summary>
    class HitCalculateBuffImmortalTimeLength : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "HitCalculateBuffImmortalTimeLength";
            }
        }

        protected override EFormat Format { get { return EFormat.Second; } }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var process = BuffProcess(HitBuff(Hit(skill, stateOrder, hitOrder)), p => null != p.Immortal);
            return (null == process) ? (int?)null : process.Immortal.TimeLength;
        }
    }
}
