/*
 * Reads, in seconds, how long the buff lasts that the sub-hit at subHitOrder of the exchange at
 * elementIndex gives, following the exchange's ResultFlyweight.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The length of the buff the sub-hit of the exchange at elementIndex gives.
    /// </summary>
    class HitCalculateRemoveBuffExchangeBuffTimeLength : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "HitCalculateRemoveBuffExchangeBuffTimeLength";
            }
        }

        protected override EFormat Format { get { return EFormat.Second; } }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var exchange = Exchange(skill, stateOrder, hitOrder, elementIndex);
            var calculate = (null == exchange) ? null : Hit(exchange.ResultFlyweight, subHitOrder);
            // calculate.Buff is read only after HitBuff finds a buff; a missing exchange leaves
            // calculate null.
            return (null == HitBuff(calculate)) ? (int?)null : calculate.Buff.TimeLength;
        }
    }
}
