/*
 * Closes the buy-confirm popup under the store's select-buy popup by resetting it with Init and
 * then deactivating its game object; nothing is sent and the select-buy popup stays open.
 */
namespace NGameProcess.NField.NHandler.NControl.NStore.NPopup.NItemBuyConfirm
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

      NGameObject.NControl.NStore.NPopup.ItemSelectBuy itemSelectBuy
        = store.PopupItemSelectBuy;

      NGameObject.NControl.NStore.NPopup.ItemBuyConfirm itemBuyConfirm
        = itemSelectBuy.PopupItemBuyConfirm;
      itemBuyConfirm.Init();
      itemBuyConfirm.gameObject.SetActive(false);
    }

    #endregion IHandler
  }
}
