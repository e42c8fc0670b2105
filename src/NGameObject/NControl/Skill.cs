namespace NGameObject.NControl
{
    public class Skill : IControl
    {
        public override void SetBackButton()
        {
        }
    }
}
