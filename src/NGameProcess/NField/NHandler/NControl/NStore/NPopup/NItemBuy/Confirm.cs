/*
 * Turns the checked rows of the select-buy cart into one purchase request and sends it, or shows
 * the fail popup when no row qualifies. Each checked row's shop entry is looked up by its fly
 * index, expired time-limited entries are dropped and flagged on the success popup, and two table
 * lookups give the catalog indices for the request. After sending, the store's waiting input block
 * is shown and the buy popup is reset and hidden; the reply is handled elsewhere.
 */
using System;

namespace NGameProcess.NField.NHandler.NControl.NStore.NPopup.NItemBuy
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

      Logic.NPerform.NGame.NStore.QA_CrystalItemBuy.PurchaseItems purchaseItems
        = new Logic.NPerform.NGame.NStore.QA_CrystalItemBuy.
          PurchaseItems();

      int index = 0;

      foreach (UIBase.NComponent.NList.ListItem listItem in itemSelectBuy.CartList.ListItem)
      {
        NGameObject.NControl.NStore.NPopup.NItemSelectBuy.StoreCartListItem
          storeCartListItem
            = listItem.Item as NGameObject.NControl.NStore.NPopup.NItemSelectBuy.
              StoreCartListItem;

        if (false == storeCartListItem.CheckObject.activeInHierarchy)
        {
          index++;
          continue;
        }
        // 이벤트 아이템 유효기간을 체크 한다.
        Logic.NTable.NDynamic.CristalShop cristalShopContainer
          = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(storeCartListItem.
            CristalShopFlyIndex);

        if (true == cristalShopContainer.UseTimeLimit)
        {
          DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
          // Compared against server time, not the device clock. An expired entry only sets
          // EventItemCheck and moves on, without adding a row or advancing index.
          if (now > cristalShopContainer.TimeLimitEndTime)
          {
            itemSelectBuy.PopupItemBuySuccess.EventItemCheck = true;
            continue;
          }
        }

        int catalogRefIndex = 0;
        int catalogIndex = 0;

        Logic.NTable.NFlyweight.NStore.Catalog.Flyweight
          catalogFlyweightRoot = null;
        Logic.NTable.NFlyweight.NStore.Store.Flyweight storeFlyweightRoot = null;

        // Two-step lookup: the shop entry's Group gives catalogRefIndex from CristalTree, and that
        // value gives catalogIndex from CatalogTree. A failed lookup leaves its value at 0, and
        // the second lookup then runs with 0.
        if (true == Logic.NTable.NFlyweight.NStore.Catalog.Static.Instance.CristalTree.
                      TryGetValue(cristalShopContainer.Group, out catalogFlyweightRoot))
        {
          catalogRefIndex = catalogFlyweightRoot.Index.Value;
        }
        if (true == Logic.NTable.NFlyweight.NStore.Store.Static.Instance.CatalogTree.
                      TryGetValue(catalogRefIndex, out storeFlyweightRoot))
        {
          catalogIndex = storeFlyweightRoot.Index.Value;
        }

        purchaseItems.PurchaseTree.Add(index,
          new Logic.NPerform.NGame.NStore.QA_CrystalItemBuy.PurchaseItems.BuyItems(
            storeCartListItem.CristalShopFlyIndex,
            storeCartListItem.CristalShopItemFlyIndex,
            catalogIndex,
            catalogRefIndex));
        index++;
      }

      // Reached when every row was unchecked or expired; for example, three rows with one
      // unchecked and two expired give an empty tree, so no request is sent.
      if (purchaseItems.PurchaseTree.Count <= 0)
      {
        itemSelectBuy.PopupItemBuyFail.gameObject.SetActive(true);

        string dummy = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(
          "UI_CristalShop_ItemBuyFail_Message_Event");
        itemSelectBuy.PopupItemBuyFail.TextDescription.SetText(dummy, false);
        return;
      }

      Logic.NPerform.NGame.NStore.QA_CrystalItemBuy.Send(
        NBase.NObject.Static.Instance.PacketFrame.Frame, purchaseItems);

      // This handler never hides the input block again after the send.
      store.WaitingInputBlock.SetActive(true);

      {
        NGameObject.NControl.NStore.NPopup.ItemBuy popupItemBuy = itemSelectBuy.PopupItemBuy;
        popupItemBuy.Init();
        popupItemBuy.gameObject.SetActive(false);
      }
    }

    #endregion IHandler
  }
}
