/*
 * After a successful purchase, resets and hides the select-buy popup, then clears and refreshes
 * the preview catalog's cart and view box, but only when that catalog is showing.
 */
namespace NGameProcess.NField.NHandler.NControl.NStore.NPopup.NItemBuySuccess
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
        NGameObject.NControl.NStore.NPopup.ItemSelectBuy popupItemSelectBuy
          = store.PopupItemSelectBuy;
        popupItemSelectBuy.Init();
        popupItemSelectBuy.gameObject.SetActive(false);
      }

      NGameObject.NControl.NStore.NCatalog.ICatalog catalog
        = store.Catalog.GetCatalog(NGameObject.NControl.NStore.Catalog.CatalogType.Preview);
      NGameObject.NControl.NStore.NCatalog.Preview previewCatalog
        = catalog as NGameObject.NControl.NStore.NCatalog.Preview;

      // An inactive preview catalog keeps its cart and view box untouched and only the popup is
      // closed; activeInHierarchy is also false when a parent object is inactive.
      if (false == previewCatalog.gameObject.activeInHierarchy)
      {
        return;
      }

      previewCatalog.Cart.Initialize();
      previewCatalog.ViewBox.Initialize();

      NGameProcess.NField.NFunction.NStore.Store.CartRefresh(previewCatalog);
      NGameProcess.NField.NFunction.NStore.Store.ViewBoxRefresh(previewCatalog);
    }

    #endregion IHandler
  }
}
