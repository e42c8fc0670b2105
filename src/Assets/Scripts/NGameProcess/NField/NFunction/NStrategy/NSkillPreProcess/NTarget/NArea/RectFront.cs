/*
 * Declares RectFront as an internal class that has no members.
 */
namespace Assets.Scripts.NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NTarget.NArea
{
    internal class RectFront
    {
    }
}
