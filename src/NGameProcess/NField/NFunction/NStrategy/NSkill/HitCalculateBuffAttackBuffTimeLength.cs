/*
 * Reads, in seconds, the length of the buff that the sub-hit at subHitOrder gives under the hit's
 * buff attack. The sub-hit is reached through a buff process that has an Attack.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The length of the buff the sub-hit of the hit's buff attack gives.
    /// </summary>
    class HitCalculateBuffAttackBuffTimeLength : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "HitCalculateBuffAttackBuffTimeLength";
            }
        }

        protected override EFormat Format { get { return EFormat.Second; } }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var process = BuffProcess(HitBuff(Hit(skill, stateOrder, hitOrder)), p => null != p.Attack);
            var calculate = (null == process) ? null : Hit(process.Attack.Result, subHitOrder);
            // TimeLength is read from calculate.Buff only after HitBuff finds a buff there; a
            // missing process leaves calculate null.
            return (null == HitBuff(calculate)) ? (int?)null : calculate.Buff.TimeLength;
        }
    }
}
