/*
 * Reads the minimum damage of the sub-hit at subHitOrder inside the RepeatResult of the hit's buff
 * process that has a Result. The walk matches the finish result strategy except that it uses
 * RepeatResult, and a missing process returns null.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The minimum damage the hit's buff deals on each repeat.
    /// </summary>
    class HitCalculateBuffResultRepeatResultDamageMinimum : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "HitCalculateBuffResultRepeatResultDamageMinimum";
            }
        }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var process = BuffProcess(HitBuff(Hit(skill, stateOrder, hitOrder)), p => null != p.Result);
            return (null == process) ? null : DamageMinimum(Hit(process.Result.RepeatResult, subHitOrder));
        }
    }
}
