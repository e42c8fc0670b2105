/*
 * Calculator keyed "None" whose Execute does nothing: it records no hits, registers no results and
 * draws no effects, so a command mapped to it passes through the hit step leaving the
 * pre-processing result unchanged.
 */
using System;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NSkillPreProcessor;
using Command = Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command;
using Logic.NFeature;
using Logic.NTable.NSubFlyweight;
using Logic.NFeature.NResult;
using PreProcessingResult = NGameObject.NObject.NField.NSkillPreProcessor.Result;

namespace NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NCalculater
{
    /// <summary>
    /// 무시
    /// </summary>
    public class None : ICalculater, Swift.Infra.NFlyweight.IStrategy
    {
        public None() { }

        public string Type { get { return "None"; } }

        public void Execute(ulong tick, PreProcessingResult result, Command flyweight)
        {
        }
    }
}
