namespace NGameObject.NControl
{
    public class Auction : IControl
    {
        public override void SetBackButton()
        {
        }
    }
}
