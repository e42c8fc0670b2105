namespace NGameObject.NControl
{
    public class StarforceUpgrade : IControl
    {
        public override void SetBackButton()
        {
        }
    }
}
