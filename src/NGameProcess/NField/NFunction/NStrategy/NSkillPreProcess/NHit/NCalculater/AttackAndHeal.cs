/*
 * Calculator keyed "AttackAndHeal" whose Execute runs exactly the same path as Attack, delegating
 * to Common.AttackExecute with its arguments unchanged. No healing step is performed in this
 * class; the hit rules, counters, hit agent list and effects all come from Common.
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
using PreProcessingResult = NGameObject.NObject.NField.NSkillPreProcessor.Result;

namespace NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NCalculater
{
    /// <summary>
    /// 공격 치료
    /// </summary>
    public class AttackAndHeal : ICalculater, Swift.Infra.NFlyweight.IStrategy
    {
        public AttackAndHeal() { }

        public string Type { get { return "AttackAndHeal"; } }

        public void Execute(ulong tick, PreProcessingResult result, Command flyweight)
        {
            // Because the path is shared, this updates result.AttackHitCount and HitAgentList just
            // as Attack does.
            Common.AttackExecute(tick, result, flyweight);
        }
    }
}
