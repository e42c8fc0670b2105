/*
 * Removes this handler's cart slot from the preview catalog's cart. It then refreshes the cart and
 * the view box, in that order, so both reflect the cart without the slot. The store and its
 * preview catalog must exist when the button is released.
 */
using NBase.NObject;
using NGameObject.NControl.NStore.NCatalog.NPreview;

namespace NGameProcess.NField.NHandler.NControl.NStore.NCatalog.NPreview.NCart
{
    class BtnRemove : NBase.NObject.IHandler
    {
        private CartSlot cartSlot;

        public BtnRemove(CartSlot cartSlot)
        {
            this.cartSlot = cartSlot;
        }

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
            NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;

            NGameObject.NControl.NStore.NCatalog.ICatalog iPreviewCatalog = fieldObject.Store.Control.Catalog.GetCatalog(NGameObject.NControl.NStore.Catalog.CatalogType.Preview);
            NGameObject.NControl.NStore.NCatalog.Preview preview = iPreviewCatalog as NGameObject.NControl.NStore.NCatalog.Preview;

            NGameProcess.NField.NFunction.NStore.Store.RemoveCartSlot(preview, cartSlot.SlotIndex);

            NGameProcess.NField.NFunction.NStore.Store.CartRefresh(preview);
            NGameProcess.NField.NFunction.NStore.Store.ViewBoxRefresh(preview);
        }
    }
}
