namespace NGameObject.NControl
{
    /// <summary>
    /// Sell price entry of the auction house; its number pad is NAuctionSellInfoPopup.
    /// </summary>
    public class AuctionSellInfoPopup : IControl
    {
        public override void SetBackButton()
        {
            // The number pad closes the popup; it registers no back button.
        }
    }
}
