namespace NGameObject.NControl
{
    public class AuctionSellInfoPopup : IControl
    {
        public override void SetBackButton()
        {
        }
    }
}
