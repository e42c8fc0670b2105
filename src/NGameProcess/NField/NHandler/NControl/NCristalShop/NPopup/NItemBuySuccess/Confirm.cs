/*
 * When the purchase-success popup is confirmed on release, the select-and-buy popup is reset with
 * Init and hidden, the cart is closed and the display reinitialised, and only then are the cart,
 * display and preview rebuilt through the CristalShop functions.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NCristalShop;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NCristalShop.NPopup.NItemBuySuccess
{
    public class Confirm : IHandler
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
            NGameObject.NControl.CristalShop cristalShop = Static.Instance.Field.CristalShop.Control;
            NGameObject.NControl.NCristalShop.NPopup.ItemSelectBuy selectBuyPopup = cristalShop.PopupItemSelectBuy;

            selectBuyPopup.Init();
            selectBuyPopup.gameObject.SetActive(false);

            cristalShop.Cart.Close();
            cristalShop.Display.Init();

            CristalShop.CartReflash();
            CristalShop.DisplayReflash();
            CristalShop.ShowPreview();
        }
    }
}
