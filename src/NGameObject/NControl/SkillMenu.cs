namespace NGameObject.NControl
{
    public class SkillMenu : IControl
    {
        public override void SetBackButton()
        {
        }
    }
}
