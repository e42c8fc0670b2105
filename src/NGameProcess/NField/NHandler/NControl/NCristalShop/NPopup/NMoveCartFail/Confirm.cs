/*
 * Confirming the move-to-cart failure popup only deactivates that popup, which hangs off the shop
 * display, and leaves the rest of the shop as it is.
 */
using NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NCristalShop.NPopup.NMoveCartFail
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
            NGameObject.NControl.CristalShop control = NGameObject.NObject.Static.Instance.Field.CristalShop.Control;
            control.Display.PopupMoveCartFail.gameObject.SetActive(false);
        }
    }
}
