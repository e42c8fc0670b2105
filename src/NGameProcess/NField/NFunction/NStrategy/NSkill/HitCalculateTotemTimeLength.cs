/*
 * Supplies, formatted as seconds, how long the totem set up by the hit at stateOrder and hitOrder
 * lasts, read from the hit's totem entry.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// How long the totem the hit sets up stays.
    /// </summary>
    class HitCalculateTotemTimeLength : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "HitCalculateTotemTimeLength";
            }
        }

        protected override EFormat Format { get { return EFormat.Second; } }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var calculate = Hit(skill, stateOrder, hitOrder);
            // Without a hit, or with an empty totem entry, the value is null.
            return (null == calculate || calculate.Totem.Null) ? (int?)null : calculate.Totem.TimeLength;
        }
    }
}
