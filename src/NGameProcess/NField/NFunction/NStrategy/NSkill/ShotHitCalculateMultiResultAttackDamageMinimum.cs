/*
 * Supplies the minimum damage of a sub-hit of one multi result of the hit's shot. The hit gives
 * the shot, elementIndex picks the multi result, and subHitOrder picks the hit in that result.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The minimum damage of the sub-hit of the shot's multi result at elementIndex.
    /// </summary>
    class ShotHitCalculateMultiResultAttackDamageMinimum : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "ShotHitCalculateMultiResultAttackDamageMinimum";
            }
        }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var calculate = Hit(skill, stateOrder, hitOrder);
            // elementIndex is range-checked, so index 2 of a two-entry list yields null instead of
            // being read.
            if (null == calculate || calculate.Shot.Null || elementIndex < 0 || elementIndex >= calculate.Shot.MultiResult.Count) return null;
            return DamageMinimum(Hit(calculate.Shot.MultiResult[elementIndex].Result, subHitOrder));
        }
    }
}
