/*
 * The normal package list is loaded once and held in Field.NormalPackagePopup, and null means
 * closed. LoadComplete fills PurchaseTree from the products EventPackage selects for normal
 * packages. Each entry holds its purchase, its localized product for the price, and the product
 * its description links to. The list control then makes one row per entry. Rows are filled by
 * OnChangeIndex from PurchaseTree by their index: first for every row shown, and afterwards
 * through the list's callback.
 */
namespace NGameProcess.NField.NFunction
{
    using Logic.NTable.NDynamic;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using NObject = NGameObject.NObject;
    using PurchaseInfo = NGameObject.NObject.NField.NControl.NormalPackagePopup.PurchaseInfo;

    /// <summary>
    /// The list of normal packages on sale. A product's description is "image/package/product":
    /// the tile shows the image, and the package and product index name the package it leads to
    /// (the product itself when they name none).
    /// </summary>
    public static class NormalPackagePopup
    {
        public static void Open()
        {
            NObject.Field field = NObject.Static.Instance.Field;
            if (null != field.NormalPackagePopup)
            {
                return;
            }

            field.NormalPackagePopup = Loader<NGameObject.NObject.NField.NControl.NormalPackagePopup>.Load(LoadComplete);
        }

        private static void LoadComplete(NGameObject.NObject.NField.NControl.NormalPackagePopup objectControl)
        {
            Swift.Infra.Trace.Assert(objectControl == NObject.Static.Instance.Field.NormalPackagePopup);

            objectControl.PurchaseTree.Clear();
            foreach (var entry in NGameProcess.NStatic.NFunction.EventPackage.SelectProduct(EventPackage.ESort.NormalPackage))
            {
                var info = new PurchaseInfo();
                info.product = entry.Key;
                info.purchase = entry.Value.Key;
                info.localProduct = entry.Value.Value;
                info.linkProduct = FindLinkProduct(entry.Key);
                // Keys run 0, 1, 2 in the order SelectProduct yields, so a key equals the row
                // index the list reports.
                objectControl.PurchaseTree.Add(objectControl.PurchaseTree.Count, info);
            }

            NGameObject.NControl.NormalPackagePopup control = objectControl.Control;
            control.Enable(true);
            control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NNormalPackagePopup.Close();
            control.ProductList.CreateList(objectControl.PurchaseTree.Count);
            control.ProductList.Link(new NGameProcess.NField.NHandler.NControl.NNormalPackagePopup.SelectProduct());
            control.ProductList.SetCallback(OnChangeIndex);
            // The callback only fires on later index changes, so the rows visible at start are
            // filled by hand.
            foreach (UIBase.NObject.NList.UIListItem item in control.ProductList.DraggablePanel.ShownList)
            {
                OnChangeIndex(item, item.Index);
            }
        }

        private static EventPackage.Product FindLinkProduct(EventPackage.Product product)
        {
            string[] desc = product.Description.Split('/');
            int packageIndex;
            int productIndex;
            EventPackage.Product linkProduct;
            // For a description such as "icon/12/3", the package is 12 and the product is 3.
            // "icon", "icon/12" or "icon/x/3" all return the product itself.
            if (3 > desc.Length || false == int.TryParse(desc[1], out packageIndex) || false == int.TryParse(desc[2], out productIndex))
            {
                return product;
            }

            // A package that is not in the table, or a product index the package lacks, also falls
            // back to the product itself.
            EventPackage package = Logic.NTable.NDynamic.Static.Instance.EventPackageContainer.Search(packageIndex);
            if (null == package || false == package.ProductTree.TryGetValue(productIndex, out linkProduct))
            {
                return product;
            }
            return linkProduct;
        }

        private static void OnChangeIndex(UIBase.NObject.NList.UIListItem item, int index)
        {
            NGameObject.NObject.NField.NControl.NormalPackagePopup popup = NObject.Static.Instance.Field.NormalPackagePopup;
            PurchaseInfo info;
            // A row is left as it is when the popup has closed or its index has no entry.
            if (null == popup || null == item || false == popup.PurchaseTree.TryGetValue(index, out info))
            {
                return;
            }

            var row = item.GetComponent<NGameObject.NControl.NNormalPackagePopup.NormalPackagePopupItem>();
            row.Product = info.product;
            row.Purchase = info.purchase;
            row.LocalProduct = info.localProduct;
            row.LinkProduct = info.linkProduct;
            // The sprite name is the text before the first '/'; a description with no '/' is used
            // whole.
            row.ProductImage.SetSprite(info.product.Description.Split('/')[0], true);
            row.PriceText.SetText(info.localProduct.LocalizedPrice, false);
        }

        public static void Close()
        {
            NObject.Field field = NObject.Static.Instance.Field;
            if (null == field.NormalPackagePopup)
            {
                return;
            }

            Loader<NGameObject.NObject.NField.NControl.NormalPackagePopup>.Unload(field.NormalPackagePopup);
            field.NormalPackagePopup = null;
        }
    }
}
