/*
 * Area test for hit target selection: besides reporting a maximum width, IsSelected decides from
 * an origin position, one of four facing directions, a distance and the target's position, width
 * and height whether that target is selected.
 */
using Logic.NFeature;
using BinaryFlyweight = Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight;
using Swift.Infra.NFlyweight;

namespace NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NArea
{
    public interface IArea : Swift.Infra.NFlyweight.IStrategy
    {
        int GetTargetFromMaxWidth(BinaryFlyweight.Command.Select flyweight);

        bool IsSelected(UnityEngine.Vector3 fromPosition, Area.EFourDirection fourDirection, int distance, UnityEngine.Vector3 targetPosition, int targetWidth, int targetHeight, BinaryFlyweight.Command.Select flyweight);
    }
}
