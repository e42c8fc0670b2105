using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NTransactionSet.NItemShop
{
    /// <summary>
    /// Sell page of the item shop: the items picked for selling (at most SelectListCount), their
    /// total price and the sell button.
    /// </summary>
    public class PageSell : MonoBehaviour
    {
        public CUIListNew SellItemList;
        public CUIButton Btn_Sell;
        public CUIText Price;
        public CUIText Counting;
        public GameObject BlankMessage;
        public int SelectListCount;

        public SelectList SelectList = new SelectList();
        // Money the picked items sell for.
        public long SellMetho;
    }
}
