/*
 * Row in the purchase confirmation list, with an icon, a name and a stack count that is shown only
 * for stacks larger than one.
 */
using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NStore.NPopup.NItemBuyConfirm
{
    public class ItemBuyConfirmListItem : UIListItem
    {
        public CUISprite ItemIconSprite;
        public CUIText TextStackCount;
        public CUIText TextItemName;


        public ItemBuyConfirmListItem()
            : base()
        {
            
        }

        /// <summary>
        /// Set by whoever fills the row; nothing in this class reads it.
        /// </summary>
        public int ItemSelectBuyIndex { get; set; }

        /// <summary>
        /// A count of 1 or less hides the label, and a count of 2 or more shows it. The text is
        /// written in both cases, so the label holds the current count even while hidden.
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
