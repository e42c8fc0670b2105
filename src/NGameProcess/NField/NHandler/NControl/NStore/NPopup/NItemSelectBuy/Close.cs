/*
 * Closes the store's select-buy popup: Init runs first to reset it, then its game object is
 * deactivated; no child popup is touched here.
 */
namespace NGameProcess.NField.NHandler.NControl.NStore.NPopup.NItemSelectBuy
{
  public class Close : NBase.NObject.IHandler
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
        store.PopupItemSelectBuy.Init();
        store.PopupItemSelectBuy.gameObject.SetActive(false);
      }
    }

    #endregion IHandler
  }
}
