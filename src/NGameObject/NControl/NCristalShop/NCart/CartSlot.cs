/*
 * One crystal shop cart slot. Enable and Disable switch between the item view and the blank view,
 * and both reset the icon to blank64, the stack count to 0 and CristalShopFlyIndex to 0.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NCristalShop.NCart
{
    public class CartSlot : MonoBehaviour
    {
        public int SlotIndex;

        public int CristalShopFlyIndex { get; set; }

        public GameObject BlankSlotObject;
        public GameObject ItemSlotObject;
        public CUISprite ItemIconSprite;
        public CUIText TextStackCount;

        public CUIButton BtnRemove;

        public GameObject PreviewObject;

        /// <summary>
        /// Does not change whether the count text is visible; SetStackCount decides that.
        /// </summary>
        public void Enable()
        {
            this.BlankSlotObject.SetActive(false);
            this.ItemSlotObject.SetActive(true);
            this.ItemIconSprite.SetSpriteCustomSize("blank64", 2);
            this.TextStackCount.SetText(0L);
            this.CristalShopFlyIndex = 0;
        }

        public void Disable()
        {
	         this.BlankSlotObject.SetActive(true);
	         this.ItemSlotObject.SetActive(false);
	         this.ItemIconSprite.SetSpriteCustomSize("blank64", 2);
	         this.TextStackCount.SetText(0L);
	         this.CristalShopFlyIndex = 0;
         }

        /// <summary>
        /// Counts of 1 or less hide the text but still write the value: 3 shows "3", while 1 is
        /// written but hidden.
        /// </summary>
        public void SetStackCount(int stackCount)
        {
            if (1 < stackCount)
            {
                this.TextStackCount.gameObject.SetActive(true);
                this.TextStackCount.SetText((long)stackCount);
            }
            else
            {
                this.TextStackCount.gameObject.SetActive(false);
                this.TextStackCount.SetText((long)stackCount);
            }
        }
    }
}
