/*
 * Row in the cart list of the selection popup. It holds the selection check and owned-item marks,
 * the item widgets, and the indices and price of the entry it stands for.
 */
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NStore.NPopup.NItemSelectBuy
{
    public class StoreCartListItem : UIListItem
    {
        public GameObject CheckObject;
        public CUIButton BtnSelect;
        public GameObject HaveItemObject;
        public CUISprite ItemIconSprite;
        public CUIText TextItemName;
        public CUIText TextStackCount;
        public CUIText TextPrice;

        /// <summary>
        /// These indices and the price are stored for whoever handles the row; nothing in this
        /// class reads them.
        /// </summary>
        public int CristalShopFlyIndex { get; set; }
        public int CristalShopItemFlyIndex { get; set; }
        public long Price { get; set; }

        /// <summary>
        /// The count is visible only for values above 1, and it is still written when the label is
        /// hidden. For example, 1 hides the label holding "1", and 3 shows "3".
        /// </summary>
        public void SetStackCount(int stackCount)
        {
            if (1 < stackCount)
            {
                this.TextStackCount.gameObject.SetActive(true);
                this.TextStackCount.SetText(stackCount);
            }
            else
            {
                this.TextStackCount.gameObject.SetActive(false);
                this.TextStackCount.SetText(stackCount);
            }
        }
    }
}
