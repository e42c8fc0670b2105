/*
 * Keeps one crystal charge popup in the shared Static instance. Open loads it; LoadComplete wires
 * the close button, shows the account's cash and fills the list; Close clears and unloads it.
 * RefreshList rebuilds PurchaseTree from the crystal charge products, keyed 0, 1, 2… in listing
 * order so each key equals a list row index. OnChangeIndex fills a row from the entry with that
 * index. Every method reads the popup from Static again and returns when it is gone.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using ESort = Logic.NTable.NDynamic.EventPackage.ESort;
using Model = NGameObject.NObject.NStatic.NControl.CristalCharge;
using CristalChargeItem = NGameObject.NControl.NCristalCharge.CristalChargeItem;

#pragma warning disable CS1591

namespace NGameProcess.NStatic.NFunction
{
    /// <summary>
    /// The crystal charge screen: the account's crystals and one row per crystal product on sale,
    /// a row opening the purchase popup.
    /// </summary>
    public static class CristalCharge
    {
        public static void Open()
        {
            // A second Open while the popup exists does nothing, so at most one popup is loaded.
            if (null != NGameObject.NObject.NStatic.Static.Instance.CristalCharge) { return; }
            NGameObject.NObject.NStatic.Static.Instance.CristalCharge = Loader<Model>.Load(LoadComplete);
        }

        public static void Close()
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.CristalCharge;
            if (null == popup) { return; }
            popup.PurchaseTree.Clear();
            Loader<Model>.Unload(popup);
            NGameObject.NObject.NStatic.Static.Instance.CristalCharge = null;
        }

        private static void LoadComplete(Model popup)
        {
            NGameObject.NControl.CristalCharge control = popup.Control;
            control.CloseButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NCristalCharge.Close();
            control.CashText.SetText(Logic.Static.Entity.Account.Cash);
            control.Enable(true);
            RefreshList(true);
        }

        /// <summary>
        /// Reads the products and their purchases left again. The rows are rebuilt when asked or
        /// when their number changed; otherwise the rows on screen are refilled in place.
        /// </summary>
        public static void RefreshList(bool rebuild)
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.CristalCharge;
            if (null == popup || null == popup.Control) { return; }

            // Taken before the clear so it can be compared with the new count to decide the
            // rebuild. For example, 3 rows before and 2 products now forces a rebuild, while 3 and
            // 3 refills in place.
            int oldCount = popup.PurchaseTree.Count;
            popup.PurchaseTree.Clear();
            foreach (var entry in EventPackage.SelectProduct(ESort.CristalCharge))
            {
                var info = new Model.PurchaseInfo();
                info.product = entry.Key;
                info.purchase = entry.Value.Key;
                info.localProduct = entry.Value.Value;
                info.remainCount = EventPackage.GetRemainCount(entry.Key);
                // Using the running count as the key gives the rows keys 0 to n-1, matching the
                // list's item indices.
                popup.PurchaseTree.Add(popup.PurchaseTree.Count, info);
            }

            UIBase.NComponent.CUIList list = popup.Control.ProductList;
            if (rebuild || oldCount != popup.PurchaseTree.Count)
            {
                list.RemoveAll();
                list.CreateList(popup.PurchaseTree.Count);
                list.Link(new NGameProcess.NStatic.NHandler.NControl.NCristalCharge.SelectProduct());
                list.SetCallback(OnChangeIndex);
            }
            // The rows on screen are refilled either way, so after a plain refresh the new
            // remaining counts and prices appear without rebuilding the list.
            foreach (UIBase.NObject.NList.UIListItem item in list.DraggablePanel.ShownList)
            {
                OnChangeIndex(item, item.Index);
            }
        }

        private static void OnChangeIndex(UIBase.NObject.NList.UIListItem item, int index)
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.CristalCharge;
            Model.PurchaseInfo info;
            if (null == popup || null == item || false == popup.PurchaseTree.TryGetValue(index, out info)) { return; }

            CristalChargeItem row = item.GetComponent<CristalChargeItem>();
            row.Initialize(info.purchase, info.product, info.localProduct);
            row.TitleText.SetText(info.localProduct.Title);
            row.PriceText.SetText(info.localProduct.LocalizedPrice);
            // -1: no limit on this product.
            row.Limited.SetActive(0 <= info.remainCount);
            // The count text is set only for limited products; a count of 0 still shows, with the
            // Limited marker on.
            if (0 <= info.remainCount)
            {
                row.LimitedRemainCount.SetText(info.remainCount);
            }
        }
    }
}
