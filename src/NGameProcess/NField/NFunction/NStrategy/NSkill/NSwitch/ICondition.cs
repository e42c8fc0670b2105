/*
 * Skill switch condition contract: Check tests a skill flyweight against one condition element of
 * a SwitchCondition flyweight.
 */
using BinaryFlyweight = Logic.NTable.NSubFlyweight.SwitchCondition.BinaryFlyweight;
using Swift.Infra.NFlyweight;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch
{
    internal interface ICondition : Swift.Infra.NFlyweight.IStrategy
    {
        bool Check(Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, BinaryFlyweight.ConditionElement condition);
    }
}
