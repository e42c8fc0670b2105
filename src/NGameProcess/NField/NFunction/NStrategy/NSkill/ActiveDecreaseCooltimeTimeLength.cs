/*
 * Reads, in seconds, how much time the skill's Active.DecreaseCooltime takes off a cooldown. Read
 * returns null, meaning no value, when the skill is null or either block is flagged Null. It
 * checks each one in order, so a child is read only once its parent is present.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The time the skill takes off another skill's cooldown.
    /// </summary>
    class ActiveDecreaseCooltimeTimeLength : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "ActiveDecreaseCooltimeTimeLength";
            }
        }

        protected override EFormat Format { get { return EFormat.Second; } }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            if (null == skill || skill.Active.Null || skill.Active.DecreaseCooltime.Null) return null;
            return skill.Active.DecreaseCooltime.TimeLength;
        }
    }
}
