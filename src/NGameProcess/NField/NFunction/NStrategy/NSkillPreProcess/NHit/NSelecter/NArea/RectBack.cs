/*
 * Area strategy that selects targets in only the back half of the select rect. It reports no reach
 * in front and asks Area.IsInRect to test the back half alone.
 */
using Select = Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select;

namespace NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NArea
{
    /// <summary>
    /// The select rect, the half behind of it.
    /// </summary>
    public class RectBack : IArea, Swift.Infra.NFlyweight.IStrategy
    {
        public string Type
        {
            get
            {
                return "RectBack";
            }
        }

        /// <summary>
        /// Nothing of it lies in front.
        /// </summary>
        public int GetTargetFromMaxWidth(Select flyweight)
        {
            return 0;
        }

        public bool IsSelected(UnityEngine.Vector3 fromPosition, Area.EFourDirection fourDirection, int distance, UnityEngine.Vector3 targetPosition, int targetWidth, int targetHeight, Select flyweight)
        {
            // The last two flags are false then true here, against true then false in RectFront
            // and true then true in RectFull.
            return Area.IsInRect(fromPosition, fourDirection, distance, targetPosition, targetWidth, targetHeight, flyweight, false, true);
        }
    }
}
