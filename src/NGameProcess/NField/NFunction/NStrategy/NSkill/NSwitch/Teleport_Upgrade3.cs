/*
 * Skill switch condition keyed "Teleport_Upgrade3" that returns the local user's battler boolean
 * option of the same name. Both arguments to Check go unread, so the result depends only on the
 * global user state when the switch is evaluated, not on the skill asking.
 */
using System;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch;
using NGameObject.NObject.NField.NSkillPreProcessor;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch
{
    /// <summary>
    /// 텔레포트 업그레이드 3
    /// </summary>
    public class Teleport_Upgrade3 : ICondition, Swift.Infra.NFlyweight.IStrategy
    {
        public Teleport_Upgrade3() { }

        public string Type { get { return "Teleport_Upgrade3"; } }

        public bool Check(Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, Logic.NTable.NSubFlyweight.SwitchCondition.BinaryFlyweight.ConditionElement condition)
        {
            return Logic.Static.Entity.User.Property.Battler.Option.GetBoolean(Logic.NTable.NSubFlyweight.Option.Type.EBoolean.Teleport_Upgrade3);
        }
    }
}
