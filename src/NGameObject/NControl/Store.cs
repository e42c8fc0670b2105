namespace NGameObject.NControl
{
    public class Store : IControl
    {
        public override void SetBackButton()
        {
        }
    }
}
