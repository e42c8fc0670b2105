/*
 * Hit target selecter contract of skill pre-processing: it reports a maximum front width for a
 * Select command and runs selection on a Result at a given tick.
 */
using BinaryFlyweight = Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight;
using NGameObject.NObject.NField.NSkillPreProcessor;
using Swift.Infra.NFlyweight;

namespace NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter
{
    public interface ISelecter : Swift.Infra.NFlyweight.IStrategy
    {
        int GetTargetFrontMaxWidth(Result result, BinaryFlyweight.Command.Select flyweight);

        void Execute(ulong tick, Result result, BinaryFlyweight.Command.Select flyweight);
    }
}
