/*
 * Skill switch condition that passes only while the local user's battler option StaggeringStrikes9
 * is set. Check reads that global flag and ignores both the skill flyweight and the condition
 * element it is given, so every skill asking gets the same answer.
 */
using System;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch;
using NGameObject.NObject.NField.NSkillPreProcessor;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch
{
    public class StaggeringStrikes9 : ICondition, Swift.Infra.NFlyweight.IStrategy
    {
        public StaggeringStrikes9() { }

        public string Type { get { return "StaggeringStrikes9"; } }

        public bool Check(Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, Logic.NTable.NSubFlyweight.SwitchCondition.BinaryFlyweight.ConditionElement condition)
        {
            return Logic.Static.Entity.User.Property.Battler.Option.GetBoolean(Logic.NTable.NSubFlyweight.Option.Type.EBoolean.StaggeringStrikes9);
        }
    }
}
