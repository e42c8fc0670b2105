namespace NGameObject.NControl
{
    public class BuyItemInfo : IControl
    {
        public override void SetBackButton()
        {
        }
    }
}
