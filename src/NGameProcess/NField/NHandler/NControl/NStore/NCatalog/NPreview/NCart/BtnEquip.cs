/*
 * Toggles the equip state of one cart slot in the store's preview catalog. If the slot's equip
 * marker is showing, every item the slot's data records as equipped is removed from the view box.
 * Otherwise the slot's equip indication is swapped in. Either way the cart and then the view box
 * are refreshed.
 */
using NBase.NObject;
using System.Collections.Generic;
using NGameObject.NControl.NStore.NCatalog.NPreview;
using Logic.NTable.NFlyweight.NItem;

namespace NGameProcess.NField.NHandler.NControl.NStore.NCatalog.NPreview.NCart
{
    class BtnEquip : NBase.NObject.IHandler
    {
        private CartSlot cartSlot;

        public BtnEquip(CartSlot cartSlot)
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

            // Whether the marker is active in the hierarchy decides which way the toggle goes.
            if (cartSlot.EquipIndicateObject.activeInHierarchy)
            {
                // The equipped items are copied into the cart's shared temporary list, so
                // ViewBoxRemove runs over the copy rather than while the tree is being enumerated.
                // The list is cleared before and after use.
                preview.Cart.TempRemoveEquipIndicateList.Clear();
                // Slot data is looked up by the slot's index, which must be within the range of
                // CartDataList.
                NGameObject.NControl.NStore.NCatalog.NPreview.Cart.CartData cartSlotData = preview.Cart.CartDataList[cartSlot.SlotIndex];
                foreach (KeyValuePair<int, Item.BinaryFlyweight> index in cartSlotData.EquipIndicateTree)
                {
                    Item.BinaryFlyweight itemFlyweight = index.Value;
                    preview.Cart.TempRemoveEquipIndicateList.Add(itemFlyweight);
                }

                foreach (Item.BinaryFlyweight itemFlyweight in preview.Cart.TempRemoveEquipIndicateList)
                {
                    NGameProcess.NField.NFunction.NStore.Store.ViewBoxRemove(preview, itemFlyweight, cartSlot.SlotIndex);
                }

                preview.Cart.TempRemoveEquipIndicateList.Clear();

                NGameProcess.NField.NFunction.NStore.Store.CartRefresh(preview);
                NGameProcess.NField.NFunction.NStore.Store.ViewBoxRefresh(preview);
            }
            else
            {
                NGameProcess.NField.NFunction.NStore.Store.SwapEquipIndicate(preview, cartSlot);
                NGameProcess.NField.NFunction.NStore.Store.CartRefresh(preview);
                NGameProcess.NField.NFunction.NStore.Store.ViewBoxRefresh(preview);
            }
        }
    }
}
