/*
 * Attack calculator strategy, registered under the key "Attack", whose Execute forwards its tick,
 * pre-processing result and command unchanged to Common.AttackExecute. Hit filtering, hit
 * counters, the hit agent list and hit effects are all handled there, so changes to attack
 * behaviour belong in Common.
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
using NGameProcess.NField.NFunction.NUI;
using PreProcessingResult = NGameObject.NObject.NField.NSkillPreProcessor.Result;

namespace NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NCalculater
{
    public class Attack : ICalculater, Swift.Infra.NFlyweight.IStrategy
    {
        public Attack() { }

        public string Type { get { return "Attack"; } }

        public void Execute(ulong tick, PreProcessingResult result, Command flyweight)
        {
            // Nothing is checked here; a missing effect or an empty contact list is dealt with
            // inside AttackExecute.
            Common.AttackExecute(tick, result, flyweight);
        }
    }
}
