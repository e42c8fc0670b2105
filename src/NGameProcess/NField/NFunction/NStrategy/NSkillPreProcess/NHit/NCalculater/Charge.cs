using System;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NSkillPreProcessor;
using Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight;
using Logic.NFeature;
using Logic.NTable.NSubFlyweight;
using Logic.NTable.NSubFlyweight.Command.BinaryFlyweight;
using Logic.NTable.NFlyweight.NEffect.Effect;
using Logic.NFeature.NResult;
using Logic.NTable.NFlyweight.NDummy.CAttack;
using NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter;
using NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NRelative;
using NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NCalculater;
using PreProcessingResult = NGameObject.NObject.NField.NSkillPreProcessor.Result;

namespace NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NCalculater
{
    /// <summary>
    /// 차지
    /// </summary>
    public class Charge : Logic.Function.NSkillPreProcess.NHit.NCalculater.ICalculater, Swift.Infra.NFlyweight.IStrategy
    {
        /// <summary>
        /// Stores the command for a later ChargeAttack instead of resolving any hit now.
        /// </summary>
        public Charge() { }

        public string Type { get { return "Charge"; } }

        /// <summary>
        /// Only one pending charge is kept on the field's preprocessor; a second Charge before the
        /// release overwrites the first.
        /// </summary>
        public void Execute(ulong tick, PreProcessingResult result, Command flyweight)
        {
            NGameObject.NObject.Field sf = NGameObject.NObject.Static.Instance.Field;
            sf.SkillPreProcessor.ChargeCommand = flyweight;
        }
    }
}
