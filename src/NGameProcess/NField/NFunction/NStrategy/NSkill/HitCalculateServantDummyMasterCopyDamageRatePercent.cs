/*
 * Reads the percent of its master's damage that the servant at elementIndex deals while copying
 * the master. Read returns null when that servant is missing or its MasterCopy block is flagged
 * Null. The servant is checked first, so the flag is never read on null.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The share of damage the summoned servant at elementIndex deals when copying its master.
    /// </summary>
    class HitCalculateServantDummyMasterCopyDamageRatePercent : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "HitCalculateServantDummyMasterCopyDamageRatePercent";
            }
        }

        protected override EFormat Format { get { return EFormat.Percent; } }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var servant = Servant(skill, stateOrder, hitOrder, elementIndex);
            return (null == servant || servant.MasterCopy.Null) ? (int?)null : servant.MasterCopy.DamageRatePercent;
        }
    }
}
