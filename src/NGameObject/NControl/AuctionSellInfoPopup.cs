using UIBase.NComponent;

namespace NGameObject.NControl
{
    /// <summary>
    /// Sell price entry of the auction house; its number pad is NAuctionSellInfoPopup.
    /// </summary>
    public class AuctionSellInfoPopup : IControl
    {
        public CUIText ItemName;
        public CUIText StandardPrice;
        public CUIText SellPrice;
        public NAuctionSellInfoPopup.NumberKeyPad NumberKeyPad;

        public override void SetBackButton()
        {
            // The number pad closes the popup; it registers no back button.
        }
    }
}
