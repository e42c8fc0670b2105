namespace NGameObject.NControl
{
    public class Blessing : IControl
    {
        public override void SetBackButton()
        {
        }
    }
}
