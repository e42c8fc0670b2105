/*
 * Supplies, in seconds, how long the buff given by a hit of the skill's passive dodge lasts. It is
 * found through the passive process with a dodge and the hit at hitOrder of its result.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The length of the buff the hit of the passive dodge gives.
    /// </summary>
    class PassiveDodgeBuffTimeLength : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "PassiveDodgeBuffTimeLength";
            }
        }

        protected override EFormat Format { get { return EFormat.Second; } }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var process = PassiveProcess(skill, p => null != p.Dodge);
            var calculate = (null == process) ? null : Hit(process.Dodge.Result, hitOrder);
            // calculate.Buff is read only when HitBuff returns a buff for calculate; otherwise the
            // value is null.
            return (null == HitBuff(calculate)) ? (int?)null : calculate.Buff.TimeLength;
        }
    }
}
