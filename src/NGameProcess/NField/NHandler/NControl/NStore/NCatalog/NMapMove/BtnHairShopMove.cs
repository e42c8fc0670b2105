/*
 * Sends the same beauty-shop entry request as the beauty-shop button, but with the hair-shop place
 * index from the store's map-move catalog. The store and its control are read without null checks,
 * so both must exist.
 */
using NBase.NObject;

using Logic.NPerform.NGame.NUser;

namespace NGameProcess.NField.NHandler.NControl.NStore.NCatalog.NMapMove
{
    class BtnHairShopMove : NBase.NObject.IHandler
    {
        public BtnHairShopMove()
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

            QA_EnterBeautyShop.Send(mapMove.HairShopPlaceIndex);
        }
    }
}
