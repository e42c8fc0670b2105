namespace NGameObject.NControl
{
    /// <summary>
    /// The skill menu as the field loads it; the field code handles it as the Skill control.
    /// </summary>
    public class SkillMenu : Skill
    {
    }
}
