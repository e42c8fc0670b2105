/*
 * Holds Inspector-assigned references to the buttons an item popup can show. Initialize
 * deactivates the game object of each button field. After it runs, a button becomes visible only
 * once other code activates it again.
 */
using NGameObject.NControl.NItemPopup.NPopup.NVariable;
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NItemPopup.NPopup {
    public class ButtonSet : MonoBehaviour {
        public CUIButton BtnClose;
        public CUIButton BtnRight;
        public ButtonRef BtnEquip;
        public ButtonRef BtnUnEquip;
        public ButtonRef BtnUpgrade;
        /// <summary>
        /// A text component rather than a button; Initialize does not deactivate it.
        /// </summary>
        public CUITextDouble BtnUpgradeName;
        public ButtonRef BtnValuation;
        public ButtonRef BtnValuationRetry;
        public ButtonRef BtnDrop;
        public ButtonRef BtnDrop_A_Type;
        public CUIButton BtnRateInfo;
        public CUIButton BtnRegist;
        public ButtonRef BtnUse;
        public CUIButton BtnJewelAttach;
        public ButtonRef BtnStoragePopItem;
        public ButtonRef BtnStoragePutItem;
        public ButtonRef BtnAuctionSell;
        public ButtonRef BtnAuctionBuy;
        public ButtonRef BtnAuctionCancel;
        public ButtonRef BtnShopBuy;
        public ButtonRef BtnShopSell;
        public ButtonRef BtnShopCancel;

        /// <summary>
        /// Every referenced button must be assigned in the Inspector. Each line dereferences its
        /// field, so an unassigned one throws before the remaining buttons are hidden. ButtonRef
        /// fields are hidden through their own game object, not through their inner Button.
        /// </summary>
        public void Initialize() {
            this.BtnClose.gameObject.SetActive(false);
            this.BtnRight.gameObject.SetActive(false);
            this.BtnEquip.gameObject.SetActive(false);
            this.BtnUnEquip.gameObject.SetActive(false);
            this.BtnUpgrade.gameObject.SetActive(false);
            this.BtnValuation.gameObject.SetActive(false);
            this.BtnValuationRetry.gameObject.SetActive(false);
            this.BtnDrop.gameObject.SetActive(false);
            this.BtnDrop_A_Type.gameObject.SetActive(false);
            this.BtnRateInfo.gameObject.SetActive(false);
            this.BtnRegist.gameObject.SetActive(false);
            this.BtnUse.gameObject.SetActive(false);
            this.BtnJewelAttach.gameObject.SetActive(false);
            this.BtnStoragePopItem.gameObject.SetActive(false);
            this.BtnStoragePutItem.gameObject.SetActive(false);
            this.BtnAuctionSell.gameObject.SetActive(false);
            this.BtnAuctionBuy.gameObject.SetActive(false);
            this.BtnAuctionCancel.gameObject.SetActive(false);
            this.BtnShopBuy.gameObject.SetActive(false);
            this.BtnShopSell.gameObject.SetActive(false);
            this.BtnShopCancel.gameObject.SetActive(false);
        }
	}
}
