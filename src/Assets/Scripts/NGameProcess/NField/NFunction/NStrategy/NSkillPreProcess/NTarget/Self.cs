/*
 * Declares Self as an internal class with no members.
 */
namespace Assets.Scripts.NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NTarget
{
    internal class Self
    {
    }
}
