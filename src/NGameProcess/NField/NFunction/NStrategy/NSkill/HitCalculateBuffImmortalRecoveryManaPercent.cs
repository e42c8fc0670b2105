/*
 * Reads the share of mana, as a percent, that the hit's undying buff gives back. It uses the same
 * Immortal process as the health and time strategies, picked by the filter on p.Immortal. When no
 * process passes the filter, Read returns null.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The mana the hit's undying buff gives back.
    /// </summary>
    class HitCalculateBuffImmortalRecoveryManaPercent : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "HitCalculateBuffImmortalRecoveryManaPercent";
            }
        }

        protected override EFormat Format { get { return EFormat.Percent; } }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var process = BuffProcess(HitBuff(Hit(skill, stateOrder, hitOrder)), p => null != p.Immortal);
            return (null == process) ? (int?)null : process.Immortal.RecoveryManaPercent;
        }
    }
}
