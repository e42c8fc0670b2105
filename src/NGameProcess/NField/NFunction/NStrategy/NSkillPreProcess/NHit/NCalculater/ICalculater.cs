/*
 * Hit calculation step of skill pre-processing: Execute receives the tick, the Result, and one
 * command flyweight of the battle result.
 */
using BinaryFlyweight = Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight;
using NGameObject.NObject.NField.NSkillPreProcessor;
using Swift.Infra.NFlyweight;

namespace NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NCalculater
{
    public interface ICalculater : Swift.Infra.NFlyweight.IStrategy
    {
        void Execute(ulong tick, Result result, BinaryFlyweight.Command flyweight);
    }
}
