/*
 * Area strategy that selects targets inside a triangle opening in front. It leaves the test to
 * Area.IsInTriangle and reports half the rect width as the reach in front.
 */
using Select = Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select;

namespace NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NArea
{
    /// <summary>
    /// The select rect as a triangle opening in front.
    /// </summary>
    public class Triangle : IArea, Swift.Infra.NFlyweight.IStrategy
    {
        public string Type
        {
            get
            {
                return "Triangle";
            }
        }

        public int GetTargetFromMaxWidth(Select flyweight)
        {
            // A width of 9 gives 4, because integer division drops the odd unit.
            return flyweight.origin.Rect.Width / 2;
        }

        public bool IsSelected(UnityEngine.Vector3 fromPosition, Area.EFourDirection fourDirection, int distance, UnityEngine.Vector3 targetPosition, int targetWidth, int targetHeight, Select flyweight)
        {
            return Area.IsInTriangle(fromPosition, fourDirection, distance, targetPosition, targetWidth, targetHeight, flyweight);
        }
    }
}
