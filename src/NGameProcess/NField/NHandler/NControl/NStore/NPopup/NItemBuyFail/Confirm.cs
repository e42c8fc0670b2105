/*
 * After a failed purchase, closes both the fail popup and the select-buy popup behind it, each
 * reset with Init before being hidden, then clears and refreshes the preview catalog's cart and
 * view box.
 */
namespace NGameProcess.NField.NHandler.NControl.NStore.NPopup.NItemBuyFail
{
  public class Confirm : NBase.NObject.IHandler
  {
    #region IHandler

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
      NGameObject.NControl.Store store = NGameObject.NObject.Static.Instance.Field.Store.Control;

      {
        NGameObject.NControl.NStore.NPopup.ItemBuyFail popupItemBuyFail
          = store.PopupItemSelectBuy.PopupItemBuyFail;
        popupItemBuyFail.Init();
        popupItemBuyFail.gameObject.SetActive(false);
      }

      {
        NGameObject.NControl.NStore.NPopup.ItemSelectBuy popupItemSelectBuy
          = store.PopupItemSelectBuy;
        popupItemSelectBuy.Init();
        popupItemSelectBuy.gameObject.SetActive(false);
      }

      NGameObject.NControl.NStore.NCatalog.ICatalog catalog
        = store.Catalog.GetCatalog(NGameObject.NControl.NStore.Catalog.CatalogType.Preview);
      // The as cast gives null when the returned catalog isn't a Preview, and the next line would
      // then throw a NullReferenceException.
      NGameObject.NControl.NStore.NCatalog.Preview previewCatalog
        = catalog as NGameObject.NControl.NStore.NCatalog.Preview;
      previewCatalog.Cart.Initialize();
      previewCatalog.ViewBox.Initialize();

      // Unlike the success handler, these steps run even when the preview catalog is inactive.
      NGameProcess.NField.NFunction.NStore.Store.CartRefresh(previewCatalog);
      NGameProcess.NField.NFunction.NStore.Store.ViewBoxRefresh(previewCatalog);
    }

    #endregion IHandler
  }
}
