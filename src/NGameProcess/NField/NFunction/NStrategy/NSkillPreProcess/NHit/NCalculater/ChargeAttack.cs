/*
 * Calculator keyed "ChargeAttack" that runs the normal attack path through Common.AttackExecute,
 * but with the command stored earlier by Charge when one is waiting. The stored command is
 * consumed once: it is cleared before the attack, so a second ChargeAttack without a new Charge
 * falls back to its own command.
 */
using System;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NSkillPreProcessor;
using Command = Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command;
using Logic.NFeature;
using Logic.NTable.NSubFlyweight;
using Logic.NFeature.NResult;
using NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter;
using NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NRelative;
using NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NCalculater;
using PreProcessingResult = NGameObject.NObject.NField.NSkillPreProcessor.Result;

namespace NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NCalculater
{
    /// <summary>
    /// 차지 공격
    /// </summary>
    public class ChargeAttack : ICalculater, Swift.Infra.NFlyweight.IStrategy
    {
        public ChargeAttack() { }

        public string Type { get { return "ChargeAttack"; } }

        public void Execute(ulong tick, PreProcessingResult result, Command flyweight)
        {
            NGameObject.NObject.Field sf = NGameObject.NObject.Static.Instance.Field;
            // Null means no Charge has stored a command since the last one was consumed; the
            // command passed in is then used as is.
            if (null != sf.SkillPreProcessor.ChargeCommand)
            {
                flyweight = sf.SkillPreProcessor.ChargeCommand;
                sf.SkillPreProcessor.ChargeCommand = null;
            }
            Common.AttackExecute(tick, result, flyweight);
        }
    }
}
