/*
 * Handles release of the item-buy popup's cancel control: the buy popup under the store's
 * select-buy popup is reset with Init and then hidden, and no request is sent.
 */
namespace NGameProcess.NField.NHandler.NControl.NStore.NPopup.NItemBuy
{
  public class Cancel : NBase.NObject.IHandler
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

      NGameObject.NControl.NStore.NPopup.ItemBuy popupItemBuy
        = store.PopupItemSelectBuy.PopupItemBuy;
      popupItemBuy.Init();
      popupItemBuy.gameObject.SetActive(false);
    }

    #endregion IHandler
  }
}
