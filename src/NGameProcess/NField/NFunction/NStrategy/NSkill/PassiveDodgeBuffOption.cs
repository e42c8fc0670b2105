/*
 * Adds the description lines for the option of the buff a hit of the skill's passive dodge gives.
 * It compares the current skill table entry with the previous one. Because an option is not a
 * single number, this implements IDescription directly and does its own lookup through
 * ValueDescription's static helpers.
 */
using Logic.NTable.NSubFlyweight;

using UIBase.NComponent;

using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;
using Table = ClientLogic.Table;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The option of the buff the hit of the passive dodge gives. The line layout and change highlighting are left to CommonOption.
    /// </summary>
    class PassiveDodgeBuffOption : IDescription
    {
        public string Type
        {
            get
            {
                return "PassiveDodgeBuffOption";
            }
        }

        public void AddContents(CUIListNew listView, bool current, bool baseDesc, Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight prevflyweight,
            Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode)
        {
            // Nothing is added when there is no current flyweight or when it yields no dodge buff
            // option.
            Option curOption = (null == flyweight) ? null : GetOption(flyweight.Logic, stateOrder, hitOrder, subHitOrder, elementIndex);
            if (null == curOption) return;

            // A missing previous entry leaves prevOption null, and that null is handed to
            // CommonOption as it is.
            Option prevOption = (null == prevflyweight) ? null : GetOption(prevflyweight.Logic, stateOrder, hitOrder, subHitOrder, elementIndex);

            CommonOption.BuildDescription(listView, prevOption, curOption, languageCode);
        }

        private Option GetOption(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var process = ValueDescription.PassiveProcess(skill, p => null != p.Dodge);
            // The option comes from the buff of the hit at hitOrder in the dodge result;
            // subHitOrder and elementIndex go unused.
            return (null == process) ? null : ValueDescription.BuffOption(ValueDescription.HitBuff(ValueDescription.Hit(process.Dodge.Result, hitOrder)));
        }
    }
}
