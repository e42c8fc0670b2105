/*
 * Skill switch condition keyed "Teleport_Upgrade1" that returns the local user's battler boolean
 * option of the same name. The skill flyweight and condition element passed to Check are not read,
 * so the answer depends only on that global user state at the moment of the call.
 */
using System;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch;
using NGameObject.NObject.NField.NSkillPreProcessor;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch
{
    /// <summary>
    /// 텔레포트 업그레이드 1
    /// </summary>
    public class Teleport_Upgrade1 : ICondition, Swift.Infra.NFlyweight.IStrategy
    {
        public Teleport_Upgrade1() { }

        public string Type { get { return "Teleport_Upgrade1"; } }

        public bool Check(Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, Logic.NTable.NSubFlyweight.SwitchCondition.BinaryFlyweight.ConditionElement condition)
        {
            return Logic.Static.Entity.User.Property.Battler.Option.GetBoolean(Logic.NTable.NSubFlyweight.Option.Type.EBoolean.Teleport_Upgrade1);
        }
    }
}
