/*
 * Buy button of the select-and-buy popup; only the release event acts, and it hands over to
 * CristalShop.ShowPopupItemBuy.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction.NCristalShop;

namespace NGameProcess.NField.NHandler.NControl.NCristalShop.NPopup.NItemSelectBuy
{
    public class Buy : IHandler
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
            CristalShop.ShowPopupItemBuy();
        }
    }
}
