namespace NGameObject.NControl
{
    public class SkillPopup : IControl
    {
        public override void SetBackButton()
        {
        }
    }
}
