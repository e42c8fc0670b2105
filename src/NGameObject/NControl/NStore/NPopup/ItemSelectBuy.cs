/*
 * Cart purchase popup that groups the nested not-enough, buy, confirm, fail and success popups
 * together with the cash texts and the cart list. Init puts everything back to a blank state: it
 * resets each nested popup and hides it, zeroes the cash figures and destroys the cart rows.
 * SetRemainCash formats the remaining cash and uses a different colour tag when the value is
 * negative.
 */
using UnityEngine;
using UIBase.NComponent;
using locTable = ClientLogic.Table.NFlyweight.NLanguage.Language;

namespace NGameObject.NControl.NStore.NPopup
{
    public class ItemSelectBuy : MonoBehaviour
    {
        /// <summary>
        /// Starts at 0 after Init and is shown through TextPaymentCash.
        /// </summary>
        public long PaymentCash { get; set; }

        public CrystalNotEnough PopupCrystalNotEnough;
        public ItemBuy PopupItemBuy;
        public ItemBuyConfirm PopupItemBuyConfirm;
        public ItemBuyFail PopupItemBuyFail;
        public ItemBuySuccess PopupItemBuySuccess;

        public CUIText TextPaymentCash;
        public CUIText TextMyCash;
        public CUIText TextRemainCash;

        public CUIButton BtnBuy;
        public GameObject BtnBuyDisableObject;

        public CUIButton BtnClose;
        public CUIListNew CartList;

        public void SetRemainCash(long remainCash)
        {
            var found = locTable.Static.Instance.Container.SearchCode("UI_CashShop_Popup_ItemSelectBuy_RemainCash_Cash");
            // The n0 format adds group separators, so 1500000 shows as 1,500,000 under an English
            // culture.
            string cash = string.Format("{0:n0}", remainCash);
            // A negative balance gets the first colour tag, and zero or more gets the second. For
            // example, -500 shows as -500 with the first tag.
            if (0 > remainCash)
                this.TextRemainCash.SetText("[FF0000]" + cash);
            else
                this.TextRemainCash.SetText("[666666]" + cash);
        }

        /// <summary>
        /// Each nested popup's Init runs before it is hidden, so every popup starts clean and out
        /// of view.
        /// </summary>
        public void Init()
        {
            this.PopupCrystalNotEnough.Init();
            this.PopupItemBuy.Init();
            this.PopupItemBuyConfirm.Init();
            this.PopupItemBuyFail.Init();
            this.PopupItemBuySuccess.Init();

            this.PopupCrystalNotEnough.gameObject.SetActive(false);
            this.PopupItemBuy.gameObject.SetActive(false);
            this.PopupItemBuyConfirm.gameObject.SetActive(false);
            this.PopupItemBuyFail.gameObject.SetActive(false);
            this.PopupItemBuySuccess.gameObject.SetActive(false);

            this.PaymentCash = 0;
            this.TextPaymentCash.SetText(this.PaymentCash);
            this.TextMyCash.SetText("0");
            this.TextRemainCash.SetText("0");

            // Rows are destroyed one by one, then the list is cleared, so the next fill starts
            // from an empty cart.
            for (int i = 0; i < this.CartList.ListItem.Count; ++i)
            {
                var m_item = this.CartList.ListItem[i];
                Object.Destroy(m_item.Item.gameObject);
            }
            this.CartList.ListItem.Clear();
        }
    }
}
