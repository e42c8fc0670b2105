/*
 * Calculator keyed "Charge" that performs no hit of its own: Execute stores its command on the
 * field's skill pre-processor as ChargeCommand, replacing any command already stored there, and
 * ignores the tick and the result. ChargeAttack later reads and clears that stored command, so a
 * Charge must run before the ChargeAttack that should use it.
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
    /// 차지
    /// </summary>
    public class Charge : ICalculater, Swift.Infra.NFlyweight.IStrategy
    {
        public Charge() { }

        public string Type { get { return "Charge"; } }

        public void Execute(ulong tick, PreProcessingResult result, Command flyweight)
        {
            NGameObject.NObject.Field sf = NGameObject.NObject.Static.Instance.Field;
            sf.SkillPreProcessor.ChargeCommand = flyweight;
        }
    }
}
