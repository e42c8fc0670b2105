/*
 * Opens the crystal purchase popups of the store. ShowPopupItemSelectBuy (every cart entry of the
 * preview catalog) and ShowPopupItemSelectDirectBuy (one crystal shop entry) both open
 * ItemSelectBuy. They add one checked row per entry, adding each row's price to popup.PaymentCash,
 * then call UpdateCash to show the totals. ShowPopupItemBuy later reads the PaymentCash held by
 * that same popup to choose between the confirm popup and the not-enough popup. Each popup that
 * opens pushes its close or cancel button onto StackBackButton.
 */
namespace NGameProcess.NField.NFunction.NStore.NPopup
{
    using NGameObject.NControl;
    using NGameObject.NControl.NStore.NPopup;
    using NGameObject.NControl.NStore.NPopup.NItemSelectBuy;
    using NHandler = NGameProcess.NField.NHandler.NControl.NStore.NPopup;

    /// <summary>
    /// The buy popups of the store: the list of entries to buy with crystals (the cart or one
    /// entry), then the confirm step, or the not-enough popup when the crystals held fall short.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// Every cart entry, checked.
        /// </summary>
        public static void ShowPopupItemSelectBuy()
        {
            NGameObject.NControl.Store store = NGameObject.NObject.Static.Instance.Field.Store.Control;
            // The cart lives on the preview catalog, so rows follow the cart's entry order.
            var preview = store.Catalog.GetCatalog(NGameObject.NControl.NStore.Catalog.CatalogType.Preview) as NGameObject.NControl.NStore.NCatalog.Preview;

            ItemSelectBuy popup = OpenItemSelectBuy(store);
            foreach (NGameObject.NControl.NStore.NCatalog.NPreview.Cart.CartData cartData in preview.Cart.CartDataList)
            {
                AddRow(popup, cartData.CristalShopFly);
            }
            // Called only after every row is added, so the shown totals include every price.
            UpdateCash(popup);
        }

        public static void ShowPopupItemSelectDirectBuy(Logic.NTable.NDynamic.CristalShop cristalShop)
        {
            ItemSelectBuy popup = OpenItemSelectBuy(NGameObject.NObject.Static.Instance.Field.Store.Control);
            AddRow(popup, cristalShop);
            UpdateCash(popup);
        }

        /// <summary>
        /// Paying exactly the crystals held is allowed; one crystal more opens the not-enough popup.
        /// </summary>
        public static void ShowPopupItemBuy()
        {
            ItemSelectBuy popup = NGameObject.NObject.Static.Instance.Field.Store.Control.PopupItemSelectBuy;
            // Uses whatever PaymentCash the select popup holds at this moment; the rows are not
            // read again here.
            if (0 > Logic.Static.Entity.Account.Cash - popup.PaymentCash)
            {
                popup.PopupCrystalNotEnough.gameObject.SetActive(true);
                popup.PopupCrystalNotEnough.BtnCancel.Handler = new NHandler.NCrystalNotEnough.Cancel();
                popup.PopupCrystalNotEnough.BtnConfirm.Handler = new NHandler.NCrystalNotEnough.Confirm();
                StackBackButton.Push(popup.PopupCrystalNotEnough.BtnCancel);
                return;
            }

            popup.PopupItemBuy.gameObject.SetActive(true);
            popup.PopupItemBuy.BtnCancel.Handler = new NHandler.NItemBuy.Cancel();
            popup.PopupItemBuy.BtnConfirm.Handler = new NHandler.NItemBuy.Confirm();
            StackBackButton.Push(popup.PopupItemBuy.BtnCancel);
            // The confirm text shows the same total that was checked against the cash above.
            popup.PopupItemBuy.TextPriceNotice.SetText(popup.PaymentCash, false);
        }

        private static ItemSelectBuy OpenItemSelectBuy(NGameObject.NControl.Store store)
        {
            ItemSelectBuy popup = store.PopupItemSelectBuy;
            // Init runs before any row is added, and the buy and close handlers are set anew on
            // every open.
            popup.Init();
            popup.gameObject.SetActive(true);
            popup.BtnBuy.Handler = new NHandler.NItemSelectBuy.Buy();
            popup.BtnClose.Handler = new NHandler.NItemSelectBuy.Close();
            StackBackButton.Push(popup.BtnClose);
            return popup;
        }

        private static void AddRow(ItemSelectBuy popup, Logic.NTable.NDynamic.CristalShop cristalShop)
        {
            var row = popup.CartList.Add(new UIBase.NComponent.NList.ListItem(), false) as StoreCartListItem;
            var clientFlyweight = cristalShop.ItemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            // The hot-time discount price is the one stored on the row and summed into
            // PaymentCash, the same price the catalog cards show as their sell cost.
            int price = NStrategy.NCatalogType.NCommon.Common.GetHottimeDCPrice(cristalShop);

            row.TextItemName.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(clientFlyweight.Language), false);
            row.TextPrice.SetText(price, false);
            row.ItemIconSprite.SetSpriteCustomSize(clientFlyweight.IconName, 2);
            row.BtnSelect.Handler = new NHandler.NItemSelectBuy.NCartListItem.Select();
            row.BtnSelect.SetReturnKey(row);
            // The row keeps the crystal shop index and the item index, so later handlers can find
            // the entry without the flyweights.
            row.CristalShopFlyIndex = cristalShop.Index;
            row.CristalShopItemFlyIndex = clientFlyweight.Index;
            row.Price = price;
            row.SetStackCount(cristalShop.StackCount);
            row.CheckObject.SetActive(true);
            row.HaveItemObject.SetActive(IsHaveItem(cristalShop.ItemFlyweight));
            // PaymentCash accumulates across calls: entries priced 30 and 50 leave it at 80.
            popup.PaymentCash += price;
        }

        /// <summary>
        /// The player holds the item already: in the bag (a count of 0 is not held) or worn.
        /// </summary>
        private static bool IsHaveItem(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight)
        {
            Logic.NFeature.NProperty.Bag.Sort sort;
            // A bag entry that is missing, null or holds zero items falls through to the
            // worn-equipment check.
            if (Logic.Static.Entity.User.Bag.SortTree.TryGetValue(itemFlyweight, out sort) && null != sort && 0 < sort.ItemCount)
            {
                return true;
            }
            foreach (Logic.NFeature.NProperty.Suit.Slot slot in Logic.Static.Entity.User.Property.Suit.ViewList)
            {
                // Worn items are matched by flyweight Index, not by reference.
                if (itemFlyweight.Index == slot.Item.Base.Flyweight.Index)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The rest may go below zero; nothing to pay shows the buy button disabled.
        /// </summary>
        private static void UpdateCash(ItemSelectBuy popup)
        {
            // The list is repositioned and sorted once, after all rows exist.
            popup.CartList.ResetPosition();
            popup.CartList.Sort();
            popup.TextPaymentCash.SetText(popup.PaymentCash, false);
            popup.TextMyCash.SetText(Logic.Static.Entity.Account.Cash, false);
            // Cash 100 with PaymentCash 130 passes -30 to SetRemainCash.
            popup.SetRemainCash(Logic.Static.Entity.Account.Cash - popup.PaymentCash);
            // These two objects are complementary, so exactly one is active: the buy button when
            // there is something to pay, the disabled look otherwise.
            popup.BtnBuy.gameObject.SetActive(0 < popup.PaymentCash);
            popup.BtnBuyDisableObject.SetActive(0 >= popup.PaymentCash);
        }
    }
}
