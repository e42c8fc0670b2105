/*
 * Supplies a skill description value: the link count of the shot on the hit that Hit finds for the
 * state and hit order, shown in the base class's default format.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// How many times the hit's shot links on.
    /// </summary>
    class HitCalculateShotLinkCount : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "HitCalculateShotLinkCount";
            }
        }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var calculate = Hit(skill, stateOrder, hitOrder);
            // A missing hit or an empty shot entry gives null rather than a count.
            return (null == calculate || calculate.Shot.Null) ? (int?)null : calculate.Shot.LinkCount;
        }
    }
}
