/*
 * Supplies, in permill format, the damage ratio of a sub-hit of one multi result of the hit's
 * shot. elementIndex chooses the multi result and subHitOrder chooses its hit.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The damage ratio of the sub-hit of the shot's multi result at elementIndex.
    /// </summary>
    class ShotHitCalculateMultiResultAttackDamagePermill : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "ShotHitCalculateMultiResultAttackDamagePermill";
            }
        }

        protected override EFormat Format { get { return EFormat.Permill; } }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var calculate = Hit(skill, stateOrder, hitOrder);
            // A missing hit, an empty shot, or an elementIndex outside 0 to Count-1 gives null;
            // with three multi results, only indexes 0, 1 and 2 are read.
            if (null == calculate || calculate.Shot.Null || elementIndex < 0 || elementIndex >= calculate.Shot.MultiResult.Count) return null;
            return DamagePermill(Hit(calculate.Shot.MultiResult[elementIndex].Result, subHitOrder));
        }
    }
}
