/*
 * Sends the request to enter the beauty shop, using the beauty-shop place index held by the
 * store's map-move catalog. The store is read without null checks, so the store and its control
 * must exist when the button is released.
 */
using NBase.NObject;

using Logic.NPerform.NGame.NUser;

namespace NGameProcess.NField.NHandler.NControl.NStore.NCatalog.NMapMove
{
    class BtnBeautyShopMove : NBase.NObject.IHandler
    {
        public BtnBeautyShopMove()
        {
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
            
            NGameObject.NControl.Store storeControl = fieldObject.Store.Control;
            NGameObject.NControl.NStore.NCatalog.ICatalog iMapMove = fieldObject.Store.Control.Catalog.GetCatalog(NGameObject.NControl.NStore.Catalog.CatalogType.MapMove);
            NGameObject.NControl.NStore.NCatalog.MapMove mapMove = iMapMove as NGameObject.NControl.NStore.NCatalog.MapMove;

            // The place index is read from the catalog at release time, not kept on this button.
            QA_EnterBeautyShop.Send(mapMove.BeautyShopPlaceIndex);
        }
    }
}
