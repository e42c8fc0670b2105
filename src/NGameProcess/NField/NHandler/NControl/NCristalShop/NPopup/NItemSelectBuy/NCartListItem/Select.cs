/*
 * Toggles one cart row of the select-and-buy popup on release, keeping PaymentCash equal to the
 * price total of checked rows and refreshing the payment, owned and remaining cash and the buy
 * button from it.
 */
using ClientLogic.Table.NFlyweight.NItem;
using UIBase.NComponent;
using NBase.NObject;
using ClientLogic.Table.NFlyweight.NLanguage;
using NGameObject.NObject.NField.NControl;
using NGameObject.NControl.NCristalShop.NPopup.NItemSelectBuy;
using NGameProcess.NField.NFunction.NUI;

namespace NGameProcess.NField.NHandler.NControl.NCristalShop.NPopup.NItemSelectBuy.NCartListItem
{
    public class Select : IHandler
    {
        public void OnDown()
        {
        }
        public void OnLongDown()
        {
        }
        public void OnHover()
        {
        }
        public void OnUp()
        {
            NGameObject.NControl.CristalShop control = NGameObject.NObject.Static.Instance.Field.CristalShop.Control;
            NGameObject.NControl.NCristalShop.NPopup.ItemSelectBuy popup = control.PopupItemSelectBuy;

            // The pressed row comes from the Key of the button held in UIBase
            // Static.Instance.Temp.
            CristalShopCartListItem CartItem = UIBase.NComponent.Static.Instance.Temp.Key as CristalShopCartListItem;

            // 선택되어 있지 않으면
            if (CartItem.CheckObject.activeSelf == false)
            {
                CartItem.CheckObject.SetActive(true);
                // The check mark and the total move together, e.g. rows of 300 and 500 both
                // checked give 800, and unchecking the 300 row brings it back to 500.
                popup.PaymentCash += CartItem.Price;
            }
            else
            {
                CartItem.CheckObject.SetActive(false);
                popup.PaymentCash -= CartItem.Price;
            }

            popup.TextPaymentCash.SetText(popup.PaymentCash, false);
            popup.TextMyCash.SetText(Logic.Static.Entity.Account.Cash, false);

            // The remainder is passed on even when negative, e.g. 500 cash with 800 to pay gives
            // -300.
            long RemainderCash = Logic.Static.Entity.Account.Cash - popup.PaymentCash;

            popup.SetRemainCash(RemainderCash);

            // With nothing to pay, the buy button is swapped for its disabled object.
            if (0 >= popup.PaymentCash)
            { popup.BtnBuy.gameObject.SetActive(false); popup.BtnBuyDisableObject.gameObject.SetActive(true); }
            else
            { popup.BtnBuy.gameObject.SetActive(true); popup.BtnBuyDisableObject.gameObject.SetActive(false); }
        }
    }
}
