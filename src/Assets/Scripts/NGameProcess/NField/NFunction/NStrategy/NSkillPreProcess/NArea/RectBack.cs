/*
 * Holds only an empty public constructor; the class has no state or behavior.
 */
namespace Assets.Scripts.NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NArea
{
    class RectBack
    {
        public RectBack()
        {
        }
    }
}
