/*
 * Reads the mana healed by the hit at stateOrder and hitOrder, using the default format. A missing
 * hit or a Heal block flagged Null gives null.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The mana the hit heals.
    /// </summary>
    class HitCalculateHealMana : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "HitCalculateHealMana";
            }
        }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var calculate = Hit(skill, stateOrder, hitOrder);
            // The hit is checked before its Heal flag is read.
            return (null == calculate || calculate.Heal.Null) ? (int?)null : calculate.Heal.Mana;
        }
    }
}
