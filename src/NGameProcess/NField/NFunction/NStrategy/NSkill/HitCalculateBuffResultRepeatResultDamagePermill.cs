/*
 * Reads the damage ratio, in per-mille, of the sub-hit at subHitOrder inside the RepeatResult of
 * the hit's buff process with a Result, so 500 stands for half. A missing process returns null
 * before the sub-hit lookup.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The damage ratio the hit's buff deals on each repeat.
    /// </summary>
    class HitCalculateBuffResultRepeatResultDamagePermill : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "HitCalculateBuffResultRepeatResultDamagePermill";
            }
        }

        protected override EFormat Format { get { return EFormat.Permill; } }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var process = BuffProcess(HitBuff(Hit(skill, stateOrder, hitOrder)), p => null != p.Result);
            return (null == process) ? null : DamagePermill(Hit(process.Result.RepeatResult, subHitOrder));
        }
    }
}
