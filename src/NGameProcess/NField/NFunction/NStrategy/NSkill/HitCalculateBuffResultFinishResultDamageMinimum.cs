/*
 * Reads the minimum damage of the sub-hit at subHitOrder inside the FinishResult of the hit's buff
 * process that has a Result. A missing process returns null; otherwise DamageMinimum gets the
 * sub-hit and decides the value.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The minimum damage the hit's buff deals when it ends.
    /// </summary>
    class HitCalculateBuffResultFinishResultDamageMinimum : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "HitCalculateBuffResultFinishResultDamageMinimum";
            }
        }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var process = BuffProcess(HitBuff(Hit(skill, stateOrder, hitOrder)), p => null != p.Result);
            return (null == process) ? null : DamageMinimum(Hit(process.Result.FinishResult, subHitOrder));
        }
    }
}
