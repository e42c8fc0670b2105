/*
 * Drives the store window: main and sub tab changes, drawing catalog pages as rows of product
 * cards, and the preview cart. ChangeMainTab looks up a Store table row and passes its main-tab
 * catalog to ChangeSubTab. ChangeSubTab asks the catalog's type strategy whether to draw, and the
 * strategy calls back into DrawCatalog. On the preview page the cart and the view box character
 * are kept in step. Each cart entry records in EquipIndicateTree what it has put on the character,
 * and Wear, ViewBoxRemove and RemoveCartSlot always change both sides together.
 */
namespace NGameProcess.NField.NFunction.NStore
{
    using System.Collections.Generic;
    using NGameObject.NControl.NStore;
    using NGameObject.NControl.NStore.NCatalog;
    using NGameObject.NControl.NStore.NCatalog.NPreview;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using ItemFlyweight = Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;
    using CatalogFlyweight = Logic.NTable.NFlyweight.NStore.Catalog.Flyweight;
    using StoreTable = Logic.NTable.NFlyweight.NStore.Store;

    /// <summary>
    /// The store: a main tab is a row of the Store table, a sub tab a catalog drawn by its catalog
    /// type; the preview catalog keeps a cart whose equipment the preview character wears.
    /// </summary>
    public static class Store
    {
        public static void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // With no store loaded there is nothing to close.
            if (null == field.Store)
            {
                return;
            }

            if (null != field.Store.Control)
            {
                // The preview view box is closed before the store object is unloaded, while the
                // control can still be reached.
                GetPreview(field.Store.Control).ViewBox.Close();
            }
            Loader<NGameObject.NObject.NField.NControl.Store>.Unload(field.Store);
            // Clearing the field makes later Close calls return at once.
            field.Store = null;
        }

        /// <summary>
        /// Opens the main tab's own catalog as sub tab 0.
        /// </summary>
        public static void ChangeMainTab(int mainTabIndex)
        {
            // An unknown index yields null, and then nothing changes, not even StoreIndex.
            StoreTable.Flyweight storeFlyweight = StoreTable.Static.Instance.Container.SearchIndex(mainTabIndex);
            if (null == storeFlyweight)
            {
                return;
            }

            // StoreIndex is set before ChangeSubTab, so it changes even when that catalog turns
            // out not to be drawable.
            NGameObject.NObject.Static.Instance.Field.Store.StoreIndex = mainTabIndex;
            ChangeSubTab(storeFlyweight.MainTabCatalogCode.Flyweight, 0);
        }

        /// <summary>
        /// A catalog with nothing to show is not opened; a catalog that opens another window
        /// leaves the sub tab as it is.
        /// </summary>
        public static void ChangeSubTab(CatalogFlyweight catalogFlyweight, int subTabIndex)
        {
            // A CatalogType value that is not a catalog strategy is treated like an empty catalog.
            var strategy = catalogFlyweight.CatalogType.Value as NStrategy.NCatalogType.IStrategy;
            if (null == strategy || false == strategy.IsDraw(catalogFlyweight))
            {
                return;
            }

            // When ChangeCatalog is false, the page is still drawn but SubTabIndex keeps its old
            // value.
            if (strategy.ChangeCatalog())
            {
                NGameObject.NObject.Static.Instance.Field.Store.SubTabIndex = subTabIndex;
            }
            strategy.Draw(catalogFlyweight);
        }

        /// <summary>
        /// After the store type changed, opens the first main tab of that type.
        /// </summary>
        public static void SwapStore()
        {
            NGameObject.NObject.NField.NControl.Store store = NGameObject.NObject.Static.Instance.Field.Store;
            // The first row in table order whose store type matches wins; with no match nothing
            // changes.
            foreach (StoreTable.Flyweight storeFlyweight in StoreTable.Static.Instance.Container)
            {
                var strategy = storeFlyweight.StoreType.Value as NStrategy.NStoreType.IStrategy;
                if (null != strategy && strategy.GetStoreType() == store.StoreType)
                {
                    ChangeMainTab(storeFlyweight.Index.Value);
                    return;
                }
            }
        }

        /// <summary>
        /// Shows the catalog page of the strategy, filled from the catalog: product cards on the
        /// product and preview pages, and the preview character with its cart.
        /// </summary>
        internal static void DrawCatalog(NStrategy.NCatalogType.IStrategy strategy, CatalogFlyweight catalogFlyweight)
        {
            NGameObject.NObject.NField.NControl.Store store = NGameObject.NObject.Static.Instance.Field.Store;
            Catalog catalog = store.Control.Catalog;
            Catalog.CatalogType type = strategy.GetCatalogType();

            // Every catalog page is reset first and only the wanted type is made active, so a page
            // left from the previous tab shows nothing stale.
            foreach (ICatalog each in catalog.CatalogList)
            {
                each.Initialize(false);
            }
            catalog.CatalogActive(type, true);

            if (Catalog.CatalogType.Product == type)
            {
                Product product = catalog.GetCatalog(type) as Product;
                AddCards(product.ProductList, product.MaxCardCount, type, store.StoreType, catalogFlyweight);
            }
            else if (Catalog.CatalogType.Preview == type)
            {
                Preview preview = catalog.GetCatalog(type) as Preview;
                // The preview page keeps its cards in Display.ProductList, unlike the product
                // page.
                AddCards(preview.Display.ProductList, preview.MaxCardCount, type, store.StoreType, catalogFlyweight);
                preview.ViewBox.SetAttachPoint();
                // The cart slots and the character are redrawn from the current cart data after
                // the cards.
                CartRefresh(preview);
                ViewBoxRefresh(preview);
            }
        }

        /// <summary>
        /// Rows of maxCardCount cards: the crystal shop entries, then the products; the cards left
        /// over in the last row show blank.
        /// </summary>
        private static void AddCards(UIBase.NComponent.CUIListNew list, int maxCardCount, Catalog.CatalogType type, NGameObject.NControl.Store.StoreType storeType, CatalogFlyweight catalogFlyweight)
        {
            List<object> entries = new List<object>();
            // Crystal shop entries come first, so their cards always precede product cards.
            entries.AddRange(catalogFlyweight.CatalogData.CristalList);
            entries.AddRange(catalogFlyweight.CatalogData.ProductList);

            // With 7 entries and maxCardCount 3, rows start at 0, 3 and 6; the last row shows
            // entry 6 and two blanks.
            for (int first = 0; first < entries.Count; first += maxCardCount)
            {
                var row = list.Add(new UIBase.NComponent.NList.ListItem(), false) as NGameObject.NControl.NStore.NCatalog.NProduct.ProductItem;
                for (int index = 0; index < row.CardList.Count; ++index)
                {
                    NGameObject.NControl.NStore.NCatalog.NProduct.Card card = row.CardList[index];
                    // The index < maxCardCount test also blanks any card beyond maxCardCount in a
                    // row prefab that holds more cards.
                    bool exist = first + index < entries.Count && index < maxCardCount;
                    card.BlankObject.SetActive(!exist);
                    card.ItemObject.SetActive(exist);
                    if (exist)
                    {
                        SetCard(card, entries[first + index], type, storeType, catalogFlyweight);
                    }
                }
            }
            list.ResetPosition();
            // Reposition and sort run once, after every row is added.
            list.Sort();
        }

        private static void SetCard(NGameObject.NControl.NStore.NCatalog.NProduct.Card card, object entry, Catalog.CatalogType type, NGameObject.NControl.Store.StoreType storeType, CatalogFlyweight catalogFlyweight)
        {
            // AddCards supplies only these two kinds, so exactly one of the two casts is non-null,
            // and every field below is read from that one.
            var cristalShop = entry as Logic.NTable.NDynamic.CristalShop;
            var productList = entry as Logic.NTable.NFlyweight.NStore.ProductList.Flyweight;
            ItemFlyweight itemFlyweight = (null != cristalShop) ? cristalShop.ItemFlyweight : productList.ItemCode;
            int stackCount = (null != cristalShop) ? cristalShop.StackCount : productList.StackCount.Value;
            var clientFlyweight = itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

            card.StoreType = storeType;
            card.CatalogType = type;
            card.CristalShopFly = cristalShop;
            card.ProductListFly = productList;
            card.SellEndTime = (null != cristalShop) ? cristalShop.SellEndTime : productList.SellEndTime.Value;
            card.ItemIcon.SetSpriteCustomSize(clientFlyweight.IconName, 2);
            card.TextItemName.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(clientFlyweight.Language), false);
            // A stack of 1 or less shows no count text.
            card.TextStackCount.SetText(1 < stackCount ? stackCount.ToString() : string.Empty, false);
            card.SetCostIcon(catalogFlyweight.CostIcon.Value);
            card.BtnInfo.Handler = new NGameProcess.NField.NHandler.NControl.NStore.NCatalog.NCard.BtnInfo(card);

            if (null != cristalShop)
            {
                // Crystal entries show the list price beside the hot-time discount price, and
                // SellCost keeps the discounted one.
                card.SellCost = NStrategy.NCatalogType.NCommon.Common.GetHottimeDCPrice(cristalShop);
                card.SetCost(cristalShop.Price, card.SellCost);
            }
            else
            {
                card.SellCost = productList.Price.Value;
                // Products pass the same price twice, so list and sell cost always match.
                card.SetCost(productList.Price.Value, card.SellCost);
            }
        }

        /// <summary>
        /// A full cart takes nothing more. The new entry is worn at once.
        /// </summary>
        public static void InsertCart(Preview preview, Logic.NTable.NDynamic.CristalShop cristalShop)
        {
            // Capacity is the number of cart slots; a full cart adds nothing and wears nothing.
            if (preview.Cart.CartSlotList.Count <= preview.Cart.CartDataList.Count)
            {
                return;
            }

            Cart.CartData cartData = new Cart.CartData();
            cartData.CristalShopFly = cristalShop;
            preview.Cart.CartDataList.Add(cartData);

            // The new entry is the last one, so its index is Count - 1.
            Wear(preview, preview.Cart.CartDataList.Count - 1);
            CartRefresh(preview);
            ViewBoxRefresh(preview);
        }

        /// <summary>
        /// The entry's worn items come off before it leaves the cart.
        /// </summary>
        public static void RemoveCartSlot(Preview preview, int slotIndex)
        {
            Cart.CartData cartData = preview.Cart.CartDataList[slotIndex];
            // The values are copied first because ViewBoxRemove removes from this same tree while
            // the loop runs.
            foreach (ItemFlyweight itemFlyweight in new List<ItemFlyweight>(cartData.EquipIndicateTree.Values))
            {
                ViewBoxRemove(preview, itemFlyweight, slotIndex);
            }
            // Later entries shift down by one, and the slots' SlotIndex values stay outdated until
            // CartRefresh renumbers them.
            preview.Cart.CartDataList.RemoveAt(slotIndex);
        }

        public static void ViewBoxRemove(Preview preview, ItemFlyweight itemFlyweight, int slotIndex)
        {
            preview.ViewBox.Character.Remove(itemFlyweight);
            // Taking the item off the character and out of the entry's tree together keeps both
            // sides matching.
            preview.Cart.CartDataList[slotIndex].EquipIndicateTree.Remove(itemFlyweight.Index);
        }

        public static void SwapEquipIndicate(Preview preview, CartSlot cartSlot)
        {
            // Wearing an entry again puts its items back on and takes clashing parts off every
            // other entry.
            Wear(preview, cartSlot.SlotIndex);
        }

        /// <summary>
        /// The preview character puts on the equipment of the entry (each item of a package);
        /// what another entry wore on the same or a clashing part comes off that entry.
        /// </summary>
        private static void Wear(Preview preview, int slotIndex)
        {
            Logic.NTable.NDynamic.CristalShop cristalShop = preview.Cart.CartDataList[slotIndex].CristalShopFly;
            List<ItemFlyweight> items = new List<ItemFlyweight>();
            // An entry with package items wears only those items; its own item is worn only when
            // the package list is empty.
            if (0 == cristalShop.PackageItemList.Count)
            {
                items.Add(cristalShop.ItemFlyweight);
            }
            foreach (Logic.NTable.NDynamic.CristalShop.PackageItemData packageItem in cristalShop.PackageItemList)
            {
                items.Add(packageItem.ItemFlyweight);
            }

            foreach (ItemFlyweight itemFlyweight in items)
            {
                // Items without equip data are neither put on nor recorded.
                if (itemFlyweight.Equip.Null)
                {
                    continue;
                }

                // Every entry is scanned, including this one, so a package item that clashes with
                // an earlier item of the same package takes that item off.
                for (int index = 0; index < preview.Cart.CartDataList.Count; ++index)
                {
                    foreach (ItemFlyweight worn in new List<ItemFlyweight>(preview.Cart.CartDataList[index].EquipIndicateTree.Values))
                    {
                        if (IsClash(worn, itemFlyweight))
                        {
                            ViewBoxRemove(preview, worn, index);
                        }
                    }
                }

                preview.ViewBox.Character.Insert(itemFlyweight);
                // The tree is keyed by item Index, so wearing the same item again overwrites its
                // record rather than adding one.
                preview.Cart.CartDataList[slotIndex].EquipIndicateTree[itemFlyweight.Index] = itemFlyweight;
            }
        }

        /// <summary>
        /// Only the new item's incompatible-part list is read, so a clash that the worn item's part
        /// lists against the new part alone is not found here.
        /// </summary>
        private static bool IsClash(ItemFlyweight worn, ItemFlyweight itemFlyweight)
        {
            Logic.NTable.NFlyweight.NItem.Parts.Flyweight parts = itemFlyweight.Equip.Parts;
            if (worn.Equip.Parts.Code.Value == parts.Code.Value)
            {
                return true;
            }
            foreach (Logic.NTable.NFlyweight.NItem.Parts.IncompatibleParts incompatibleParts in parts.IncompatiblePartsElements)
            {
                if (worn.Equip.Parts.Code.Value == incompatibleParts.CodeRef.Flyweight.Code.Value)
                {
                    return true;
                }
            }
            return false;
        }

        public static void CartRefresh(Preview preview)
        {
            for (int index = 0; index < preview.Cart.CartSlotList.Count; ++index)
            {
                CartSlot cartSlot = preview.Cart.CartSlotList[index];
                // SlotIndex is reset to the slot's position on every refresh; RemoveCartSlot and
                // SwapEquipIndicate rely on it matching CartDataList.
                cartSlot.SlotIndex = index;
                bool exist = index < preview.Cart.CartDataList.Count;
                cartSlot.BlankSlotObject.SetActive(!exist);
                cartSlot.ItemSlotObject.SetActive(exist);
                if (false == exist)
                {
                    // Empty slots also hide the equip indicator, which may have been left on by a
                    // removed entry.
                    cartSlot.EquipIndicateObject.SetActive(false);
                    continue;
                }

                Cart.CartData cartData = preview.Cart.CartDataList[index];
                var clientFlyweight = cartData.CristalShopFly.ItemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                cartSlot.ItemIcon.SetSpriteCustomSize(clientFlyweight.IconName, 2);
                // The indicator shows only while the entry has something on the character.
                cartSlot.EquipIndicateObject.SetActive(0 < cartData.EquipIndicateTree.Count);
                // The handlers are recreated on each refresh, bound to this slot.
                cartSlot.BtnEquip.Handler = new NGameProcess.NField.NHandler.NControl.NStore.NCatalog.NPreview.NCart.BtnEquip(cartSlot);
                cartSlot.BtnRemove.Handler = new NGameProcess.NField.NHandler.NControl.NStore.NCatalog.NPreview.NCart.BtnRemove(cartSlot);
            }
        }

        public static void ViewBoxRefresh(Preview preview)
        {
            preview.ViewBox.Draw();
        }

        private static Preview GetPreview(NGameObject.NControl.Store store)
        {
            return store.Catalog.GetCatalog(Catalog.CatalogType.Preview) as Preview;
        }
    }
}
