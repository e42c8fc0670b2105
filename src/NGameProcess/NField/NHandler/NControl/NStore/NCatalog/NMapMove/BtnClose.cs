/*
 * Hides the map-move catalog of the store when the button is released.
 */
using NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NStore.NCatalog.NMapMove
{
    class BtnClose : NBase.NObject.IHandler
    {
        public BtnClose()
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
            // If the store or its control is already gone, the release ends quietly.
            if (null == fieldObject.Store || null == fieldObject.Store.Control)
            {
                return;
            }
            fieldObject.Store.Control.Catalog.CatalogActive(NGameObject.NControl.NStore.Catalog.CatalogType.MapMove, false);
        }
    }
}
