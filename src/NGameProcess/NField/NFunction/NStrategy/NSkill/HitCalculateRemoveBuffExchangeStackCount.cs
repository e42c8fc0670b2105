/*
 * Reads the stack count of the buff exchange at elementIndex of the hit at stateOrder and
 * hitOrder, using the default format. The stack count sits on the exchange itself, so subHitOrder
 * does not matter. A missing exchange gives null.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The stack count of the buff exchange at elementIndex.
    /// </summary>
    class HitCalculateRemoveBuffExchangeStackCount : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "HitCalculateRemoveBuffExchangeStackCount";
            }
        }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var exchange = Exchange(skill, stateOrder, hitOrder, elementIndex);
            return (null == exchange) ? (int?)null : exchange.StackCount;
        }
    }
}
