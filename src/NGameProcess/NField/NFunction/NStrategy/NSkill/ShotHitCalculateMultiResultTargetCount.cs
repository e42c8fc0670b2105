/*
 * Supplies how many targets one multi result of the hit's shot takes, with elementIndex choosing
 * the multi result; subHitOrder plays no part.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The target count of the shot's multi result at elementIndex.
    /// </summary>
    class ShotHitCalculateMultiResultTargetCount : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "ShotHitCalculateMultiResultTargetCount";
            }
        }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var calculate = Hit(skill, stateOrder, hitOrder);
            // A negative elementIndex, or one at or past Count, gives null, as does a missing hit
            // or an empty shot.
            if (null == calculate || calculate.Shot.Null || elementIndex < 0 || elementIndex >= calculate.Shot.MultiResult.Count) return null;
            return calculate.Shot.MultiResult[elementIndex].TargetCount;
        }
    }
}
