/*
 * Calculator that asks the skill pre-process to skip the activator for the current result, but
 * only for the matching skill. Execute reads the field's skill pre-processor and calls
 * SkillPreProcess.SkipActivatorForResult when a skill with state is active, its code equals the
 * table's SkillCode and its state flyweight has SkipForResult set; the tick and the pre-processing
 * result are not used.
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
    /// 발동 생략
    /// </summary>
    public class SkipActivator : ICalculater, Swift.Infra.NFlyweight.IStrategy
    {
        public SkipActivator() { }

        public string Type { get { return "SkipActivator"; } }

        public void Execute(ulong tick, PreProcessingResult result, Command flyweight)
        {
            Logic.NTable.NFlyweight.NBattle.NResult.BinaryCalculate.TSkipActivator data = flyweight.calculate.SkipActivator;

            NGameObject.NObject.Field sf = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NObject.NField.SkillPreProcessor sp = sf.SkillPreProcessor;
            // No active skill or no state means there is nothing to skip, and the state check must
            // come before its flyweight is read below.
            if (null == sp.Skill || null == sp.Skill.state)
            {
                return;
            }

            if (sp.Skill.flyweight != data.SkillCode)
            {
                return;
            }
            if (false == sp.Skill.state.flyweight.SkipForResult)
            {
                return;
            }

            SkillPreProcess.SkipActivatorForResult();
        }
    }
}
