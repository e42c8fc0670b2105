/*
 * Opens the right item-detail view when the info button on a store card is released, and the
 * card's store type decides which. For a crystal-store card, a gold-apple item opens the
 * gold-apple purchase popup after the account's crystals and the player's coupon stack are
 * checked. Any other crystal-store item opens a crystal item popup, and in one preview-catalog
 * case the item is first added to the preview cart. For a product-list card, an item popup opens
 * whose contents and buttons follow the product's buy type. When the item-popup branch define is
 * off, the older item-info popup is loaded asynchronously and LoadComplete finishes opening it.
 */
using UnityEngine;

using NBase.NObject;
using NGameObject.NControl.NStore.NCatalog.NProduct;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NStatic.NFunction;
using Swift.Infra;
using NGameObject.NControl.NItemPopup.NData;

namespace NGameProcess.NField.NHandler.NControl.NStore.NCatalog.NCard
{
    class BtnInfo : NBase.NObject.IHandler
    {
        /// <summary>
        /// Card this button belongs to. Every branch reads the card's store type, shop rows and
        /// sell cost when the button is released, not when the handler is built.
        /// </summary>
        private Card card;

        public BtnInfo(Card card)
        {
            this.card = card;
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

        /// <summary>
        /// Only CristalStore and ProductListStore cards react. Any other store type falls through,
        /// and nothing opens.
        /// </summary>
        public void OnUp()
        {

            if (card.StoreType == NGameObject.NControl.Store.StoreType.CristalStore)
            {

                // Gold-apple items skip the normal crystal popup. The Null flag is tested first,
                // so IsGoldApple is read only from a present entry.
                if (false == card.CristalShopFly.ItemFlyweight.GoldApple.Null && card.CristalShopFly.ItemFlyweight.GoldApple.IsGoldApple)
                {
                    // Stays 0 when the coupon item is missing from the item table or from the bag.
                    // With a required count of 3 that makes couponEnough false, while a required
                    // count of 0 still passes.
                    int couponStackCount = 0;

                    int couponCode = Logic.NConfig.Static.NLogic.GoldApple.CouponIndex;

                    Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight couponItemFlyweight = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(couponCode);
                    int reqCount = card.CristalShopFly.GoldAppleCouponCount;
                    if (null != couponItemFlyweight)
                    {
                        // Bag entries are keyed by the item's flyweight, so the stack count comes
                        // from the one sort entry for the coupon item.
                        Logic.NFeature.NProperty.Bag.Sort sort = null;
                        if (Logic.Static.Entity.User.Bag.SortTree.TryGetValue(couponItemFlyweight, out sort))
                        {
                            couponStackCount = sort.StackCount;
                        }                                               
                    }
                    // Compares the account's cash with the shop row's listed Price, so cash 100
                    // against Price 100 counts as enough. The popup separately receives the price
                    // returned by GetHottimeDCPrice.
                    bool crystalEnough = Logic.Static.Entity.Account.Cash >= card.CristalShopFly.Price;
                    bool couponEnough = couponStackCount >= reqCount;
                    int price = NGameProcess.NField.NFunction.NStore.NStrategy.NCatalogType.NCommon.Common.GetHottimeDCPrice( card.CristalShopFly);                    
                    // The popup gets the shop index, the stack count, the price, both enough-flags
                    // and the required coupon count. The return keeps the normal crystal popup
                    // from opening as well.
                    NGameProcess.NField.NFunction.GoldApplePopup.Open( card.CristalShopFly.Index, card.CristalShopFly.StackCount, price, crystalEnough, couponEnough, reqCount);
                    return;
                }
                OpenCristalItemInfoPopup();                
                return;
            }
            else if (card.StoreType == NGameObject.NControl.Store.StoreType.ProductListStore)
            { 

                OpenProductItemInfoPopup();
                return;
            }    
        }


        /// <summary>
        /// Maps the product's buy type to a matching pair of contents and button types and opens
        /// the item popup. Any buy type not listed keeps the Store_Metho_Buy pair set first.
        /// </summary>
        private void OpenProductItemInfoPopup()
        {
            if (Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._ITEMPOPUP_REFACTORING_2017_08])
            {


                NGameObject.NControl.NItemPopup.Types.ContentsType contentsType = NGameObject.NControl.NItemPopup.Types.ContentsType.Store_Metho_Buy;
                NGameObject.NControl.NItemPopup.Types.ButtonType buttonType = NGameObject.NControl.NItemPopup.Types.ButtonType.Store_Metho_Buy;

                // BuyType.Value must implement IStrategy. Otherwise the as cast yields null and
                // the GetBuyType call throws.
                NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType.IStrategy buyTypeStrategy = card.ProductListFly.BuyType.Value as NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType.IStrategy;
                NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType.BuyType buyType = buyTypeStrategy.GetBuyType();

                if (buyType == NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType.BuyType.GoldLeaf)
                {
                    contentsType = NGameObject.NControl.NItemPopup.Types.ContentsType.Store_Goldleaf_Buy;
                    buttonType = NGameObject.NControl.NItemPopup.Types.ButtonType.Store_Goldleaf_Buy;
                }
                else if (buyType == NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType.BuyType.Mureung)
                {
                    contentsType = NGameObject.NControl.NItemPopup.Types.ContentsType.Store_Mureung_Buy;
                    buttonType = NGameObject.NControl.NItemPopup.Types.ButtonType.Store_Mureung_Buy;
                }
                else if (buyType == NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType.BuyType.EventCoin)
                {
                    contentsType = NGameObject.NControl.NItemPopup.Types.ContentsType.Store_Event_Buy;
                    buttonType = NGameObject.NControl.NItemPopup.Types.ButtonType.Store_Event_Buy;
                }
                else if (buyType == NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType.BuyType.Goldapple_Piece)
                {
                    contentsType = NGameObject.NControl.NItemPopup.Types.ContentsType.Store_GoldApplePiece_Buy;
                    buttonType = NGameObject.NControl.NItemPopup.Types.ButtonType.Store_GoldApplePiece_Buy;
                }


                ContentsData contentsData = new ContentsData();
                // Both shop rows of the card go into the store data, and the sell cost is passed
                // as an int.
                ContentsData.StoreData storeData = new ContentsData.StoreData( card.CristalShopFly, card.ProductListFly, (int)card.SellCost);
                contentsData.Store = storeData;

                OpenPopupData openPopupData = new OpenPopupData();
                // The base view carries the store contents. CompareOpenType asks for a second view
                // with no contents and a Compare button, and the item shown is the product's item
                // code.
                openPopupData.BaseOpenType = new OpenPopupData.OpenType( contentsType,  buttonType, contentsData, true);
                openPopupData.CompareOpenType = new OpenPopupData.OpenType( NGameObject.NControl.NItemPopup.Types.ContentsType.None, NGameObject.NControl.NItemPopup.Types.ButtonType.Compare, (ContentsData)null, true);
                openPopupData.ItemFeature = null;
                openPopupData.ItemFlyweight = card.ProductListFly.ItemCode;

                NGameProcess.NField.NFunction.NItemPopup.ItemPopup.Open(openPopupData);
            }
            else
            {
                // Legacy path. The field is set as soon as loading starts, so a popup that is
                // already open or still loading makes a second click do nothing instead of loading
                // twice.
                NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
                if (null != fieldObject.ItemInfoPopup)
                {
                    return;
                }
                // The loader's return value is stored at once, so LoadComplete can assert that it
                // is finishing this same popup.
                fieldObject.ItemInfoPopup = Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Load(LoadComplete);
            }
        }

        /// <summary>
        /// Opens the crystal-store item popup and may first place the item in the preview cart.
        /// </summary>
        private void OpenCristalItemInfoPopup()
        {
            Logic.NTable.NDynamic.CristalShop cristalShopFly = card.CristalShopFly;

            // The item goes into the preview cart first only on the preview catalog, for a card
            // flagged IsBuy whose shop row is not a direct-buy item. The popup below opens in
            // every case.
            if (card.CatalogType == NGameObject.NControl.NStore.Catalog.CatalogType.Preview &&
                card.IsBuy &&
                false == card.CristalShopFly.DirectBuy)
            {
                NGameObject.NControl.Store storeControl = NGameObject.NObject.Static.Instance.Field.Store.Control;
                NGameObject.NControl.NStore.NCatalog.ICatalog iPreviewCatalog = storeControl.Catalog.GetCatalog(NGameObject.NControl.NStore.Catalog.CatalogType.Preview);
                NGameObject.NControl.NStore.NCatalog.Preview preview = iPreviewCatalog as NGameObject.NControl.NStore.NCatalog.Preview;
                NGameProcess.NField.NFunction.NStore.Store.InsertCart(preview, card.CristalShopFly);
            }



            if (Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._ITEMPOPUP_REFACTORING_2017_08])
            {
                ContentsData contentsData = new ContentsData();
                ContentsData.StoreData storeData = new ContentsData.StoreData(card.CristalShopFly, card.ProductListFly, (int)card.SellCost);
                contentsData.Store = storeData;

                OpenPopupData openPopupData = new OpenPopupData();
                // Uses direct-buy contents and button with the last flag false, and no compare
                // view, unlike the product-list path.
                openPopupData.BaseOpenType = new OpenPopupData.OpenType(NGameObject.NControl.NItemPopup.Types.ContentsType.Store_Crystal_DirectBuy, NGameObject.NControl.NItemPopup.Types.ButtonType.Store_Crystal_DirectBuy, contentsData, false);
                openPopupData.CompareOpenType = null;
                openPopupData.ItemFeature = null;
                openPopupData.ItemFlyweight = card.CristalShopFly.ItemFlyweight;

                NGameProcess.NField.NFunction.NItemPopup.ItemPopup.Open(openPopupData);
            }
            else
            {
                // Older popup path, opened directly with the shop index and the item to focus and
                // with no load callback.
                NGameProcess.NField.NFunction.NItemInfoPopup.ItemInfoPopup.Open(new NGameObject.NObject.NField.NControl.ItemInfoPopup.CristalShopInfo()
                {
                    ContentsType = NGameObject.NObject.NField.NControl.ItemInfoPopup.Contents.Store,
                    OpenType = 1,
                    FocusItemFlyweight = cristalShopFly.ItemFlyweight,
                    CristalShopIndex = cristalShopFly.Index
                });
            }
        }



        /// <summary>
        /// Called by the loader once the legacy item-info popup is ready. It shows the popup only
        /// if the store and the product row are still there.
        /// </summary>
        public void LoadComplete(NGameObject.NObject.NField.NControl.ItemInfoPopup objectControl)
        {
            NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;

            // The control loaded must be the one stored in the field when loading began.
            Trace.Assert(objectControl == fieldObject.ItemInfoPopup);

            // If the store closed while loading, the popup is unloaded and the field cleared, so a
            // later click can load it again.
            if (null == fieldObject.Store ||
                null == fieldObject.Store.Control)
            {
                Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(fieldObject.ItemInfoPopup);
                fieldObject.ItemInfoPopup = null;
                return;
            }

            // With no product-list row there is nothing to show, so the popup is discarded in the
            // same way.
            if (null == card.ProductListFly)
            {
                Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(fieldObject.ItemInfoPopup);
                fieldObject.ItemInfoPopup = null;
                return;
            }


            int lastSellCost = (int)card.SellCost;
            // The popup is enabled before it is filled with the product and its sell cost as an
            // int.
            fieldObject.ItemInfoPopup.Control.Enable(true);
            NGameProcess.NField.NFunction.NStore.NItemInfoPopup.Common.OnStoreItemInfoPopupOpen(card.ProductListFly, lastSellCost);
        }
    }
}
