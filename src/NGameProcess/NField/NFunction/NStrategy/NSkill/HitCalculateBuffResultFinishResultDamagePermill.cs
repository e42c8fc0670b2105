/*
 * Reads the damage ratio, in per-mille, of the sub-hit at subHitOrder inside the FinishResult of
 * the hit's buff process that has a Result. Only FinishResult is read here; the repeat strategies
 * read RepeatResult from the same process. A missing process returns null.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The damage ratio the hit's buff deals when it ends.
    /// </summary>
    class HitCalculateBuffResultFinishResultDamagePermill : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "HitCalculateBuffResultFinishResultDamagePermill";
            }
        }

        protected override EFormat Format { get { return EFormat.Permill; } }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var process = BuffProcess(HitBuff(Hit(skill, stateOrder, hitOrder)), p => null != p.Result);
            return (null == process) ? null : DamagePermill(Hit(process.Result.FinishResult, subHitOrder));
        }
    }
}
