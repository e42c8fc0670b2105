/*
 * Area strategy that selects targets anywhere in the select rect, across both halves, with a front
 * reach of half the rect width.
 */
using Select = Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select;

namespace NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NArea
{
    /// <summary>
    /// The select rect, both halves of it.
    /// </summary>
    public class RectFull : IArea, Swift.Infra.NFlyweight.IStrategy
    {
        public string Type
        {
            get
            {
                return "RectFull";
            }
        }

        /// <summary>
        /// It reaches Width/2 in front.
        /// </summary>
        public int GetTargetFromMaxWidth(Select flyweight)
        {
            // This is the same reach as RectFront, since the back half adds nothing in front; a
            // width of 10 gives 5.
            return flyweight.origin.Rect.Width / 2;
        }

        public bool IsSelected(UnityEngine.Vector3 fromPosition, Area.EFourDirection fourDirection, int distance, UnityEngine.Vector3 targetPosition, int targetWidth, int targetHeight, Select flyweight)
        {
            // Both trailing flags are true here, where RectFront and RectBack each pass only one
            // of them.
            return Area.IsInRect(fromPosition, fourDirection, distance, targetPosition, targetWidth, targetHeight, flyweight, true, true);
        }
    }
}
