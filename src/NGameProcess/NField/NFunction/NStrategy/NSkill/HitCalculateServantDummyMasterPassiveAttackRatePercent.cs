/*
 * Supplies a percent-formatted skill description value: the rate percent of the master passive
 * attack on the servant that Servant finds for the state, hit and element.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The chance the summoned servant at elementIndex attacks along with its master.
    /// </summary>
    class HitCalculateServantDummyMasterPassiveAttackRatePercent : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "HitCalculateServantDummyMasterPassiveAttackRatePercent";
            }
        }

        protected override EFormat Format { get { return EFormat.Percent; } }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var servant = Servant(skill, stateOrder, hitOrder, elementIndex);
            // Null, not zero, is returned when either the servant or its master passive attack
            // entry is absent.
            return (null == servant || servant.MasterPassiveAttack.Null) ? (int?)null : servant.MasterPassiveAttack.RatePercent;
        }
    }
}
