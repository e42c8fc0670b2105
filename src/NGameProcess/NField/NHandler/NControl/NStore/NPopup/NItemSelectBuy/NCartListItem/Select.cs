/*
 * Toggles one cart row in the select-buy popup and keeps the payment total, remaining cash and buy
 * button in step with it. The row is read from UIBase's Temp.Key.
 */
namespace NGameProcess.NField.NHandler.NControl.NStore.NPopup.NItemSelectBuy.NCartListItem
{
  public class Select : NBase.NObject.IHandler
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
      NGameObject.NControl.NStore.NPopup.ItemSelectBuy itemSelectBuy = store.
        PopupItemSelectBuy;
      NGameObject.NControl.NStore.NPopup.NItemSelectBuy.
        StoreCartListItem
        storeCartListItem
          = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NControl.NStore.NPopup.
            NItemSelectBuy.StoreCartListItem;

      if (true == storeCartListItem.CheckObject.activeSelf)
      {
        storeCartListItem.CheckObject.SetActive(false);
        // Price is added when the row becomes checked and subtracted when it becomes unchecked, so
        // PaymentCash stays the sum of checked rows as long as every toggle goes through here.
        itemSelectBuy.PaymentCash -= storeCartListItem.Price;
      }
      else
      {
        storeCartListItem.CheckObject.SetActive(true);
        itemSelectBuy.PaymentCash += storeCartListItem.Price;
      }

      itemSelectBuy.TextPaymentCash.SetText(itemSelectBuy.PaymentCash, false);
      itemSelectBuy.TextMyCash.SetText(Logic.Static.Entity.Account.Cash, false);

      // Example: cash 1000 with rows priced 300 and 200 checked gives PaymentCash 500 and 500
      // passed to SetRemainCash; the value goes negative when the cart costs more than the account
      // holds.
      long requireCash
        = Logic.Static.Entity.Account.Cash - itemSelectBuy.PaymentCash;
      itemSelectBuy.SetRemainCash(requireCash);
      if (0 >= itemSelectBuy.PaymentCash)
      {
        itemSelectBuy.BtnBuy.gameObject.SetActive(false);
        itemSelectBuy.BtnBuyDisableObject.gameObject.SetActive(true);
      }
      else
      {
        itemSelectBuy.BtnBuy.gameObject.SetActive(true);
        itemSelectBuy.BtnBuyDisableObject.gameObject.SetActive(false);
      }
    }

    #endregion IHandler
  }
}
