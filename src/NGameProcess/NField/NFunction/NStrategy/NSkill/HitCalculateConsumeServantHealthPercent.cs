/*
 * Reads the percent of the servant's health that the hit at stateOrder and hitOrder uses up. Read
 * returns null when the hit is missing or its ConsumeServant block is flagged Null. The hit is
 * checked first, so the flag is never read on null.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The share of the servant's health the hit uses up.
    /// </summary>
    class HitCalculateConsumeServantHealthPercent : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "HitCalculateConsumeServantHealthPercent";
            }
        }

        protected override EFormat Format { get { return EFormat.Percent; } }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var calculate = Hit(skill, stateOrder, hitOrder);
            return (null == calculate || calculate.ConsumeServant.Null) ? (int?)null : calculate.ConsumeServant.HealthPercent;
        }
    }
}
