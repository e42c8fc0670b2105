/*
 * Purchase popup for the gold-leaf shop that holds one BuyPopup and registers no back button.
 */
using NGameObject.NControl.NTransactionSet.NGoldLeafShop;

namespace NGameObject.NControl
{
    public class GoldLeafShopBuyPopup : IControl
    {
        public BuyPopup BuyPopup;

        public override void SetBackButton()
        {
        }
    }
}
