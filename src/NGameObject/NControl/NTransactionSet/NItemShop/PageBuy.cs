using UIBase.NComponent;

namespace NGameObject.NControl.NTransactionSet.NItemShop
{
    /// <summary>
    /// Buy page of the item shop: the list of items on sale.
    /// </summary>
    public class PageBuy : UnityEngine.MonoBehaviour
    {
        public CUIListNew BuyItemList;
    }
}
