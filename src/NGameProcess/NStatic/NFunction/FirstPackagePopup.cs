/*
 * Shows the first package offer, one product at a time, in a popup kept in the shared Static
 * instance. Update picks the product and calls Open, which loads the popup and its background
 * texture only when none is open and otherwise just swaps the product. The popup control and the
 * texture arrive through separate callbacks in either order, and each applies the texture if the
 * other is already there. Close unloads both.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using ESort = Logic.NTable.NDynamic.EventPackage.ESort;
using Product = Logic.NTable.NDynamic.EventPackage.Product;
using Purchase = Logic.NTable.NDynamic.Purchase;
using LocalizedProduct = NGameObject.NPurchase.LocalizedProduct;
using Model = NGameObject.NObject.NStatic.NControl.FirstPackagePopup;

#pragma warning disable CS1591

namespace NGameProcess.NStatic.NFunction
{
    /// <summary>
    /// The first package offer: one product on a background texture named by its description.
    /// </summary>
    public static class FirstPackagePopup
    {
        public static void Open(Purchase purchase, Product product, LocalizedProduct localProduct, string description)
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.FirstPackagePopup;
            if (null == popup)
            {
                popup = Loader<Model>.Load(LoadComplete);
                NGameObject.NObject.NStatic.Static.Instance.FirstPackagePopup = popup;
                // The description is used as a texture code; without a match the popup opens with
                // no background.
                var texture = ClientLogic.Table.NFlyweight.NTexture.Texture.Static.Instance.Container.SearchCode(description);
                if (null != texture)
                {
                    popup.BackgroundTexture = NBase.NProcess.NPerform.Resource.AsyncLoadTexture(texture.AssetFlyweight, null, LoadCompleteBackground, null, 200u);
                }
            }
            // Set on every call, so an already open popup shows the new product after Refresh.
            popup.Purchase = purchase;
            popup.Product = product;
            popup.LocalProduct = localProduct;
            // Does nothing until the control is loaded; LoadComplete calls Refresh again at that
            // point.
            Refresh();
        }

        public static void Close()
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.FirstPackagePopup;
            if (null == popup) { return; }
            // Released here because Open loaded it separately from the popup.
            if (null != popup.BackgroundTexture)
            {
                NBase.NProcess.NPerform.Resource.Unload(popup.BackgroundTexture);
                popup.BackgroundTexture = null;
            }
            Loader<Model>.Unload(popup);
            NGameObject.NObject.NStatic.Static.Instance.FirstPackagePopup = null;
        }

        /// <summary>
        /// Offers the first product of the first package that can still be bought; without one
        /// the popup closes. An open popup takes the product; forceOpenPopup opens it.
        /// </summary>
        public static void Update(bool forceOpenPopup)
        {
            if (false == EventPackage.CanShow())
            {
                Close();
                return;
            }
            foreach (var entry in EventPackage.SelectProduct(ESort.FirstPackage))
            {
                // A count of 0 left means sold out; -1 (no limit) and positive counts pass. For
                // example, remaining counts 0 and 2 offer the second product.
                if (0 == EventPackage.GetRemainCount(entry.Key)) { continue; }
                if (null != NGameObject.NObject.NStatic.Static.Instance.FirstPackagePopup || forceOpenPopup)
                {
                    Open(entry.Value.Key, entry.Key, entry.Value.Value, entry.Key.Description);
                }
                // Returns after the first product that can be bought, whether or not it was
                // opened, so a closed popup stays closed without forceOpenPopup.
                return;
            }
            Close();
        }

        private static void Refresh()
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.FirstPackagePopup;
            if (null == popup || null == popup.Control) { return; }
            popup.Control.PriceText.SetText(popup.LocalProduct.LocalizedPrice, false);
        }

        private static void LoadComplete(Model popup)
        {
            NGameObject.NControl.FirstPackagePopup control = popup.Control;
            control.CloseButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NFirstPackagePopup.Close();
            control.BuyButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NFirstPackagePopup.Buy();
            control.RegulationButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NFirstPackagePopup.Regulation();
            // The texture may have loaded before the control, when LoadCompleteBackground could
            // not set it, so it is set here.
            if (null != popup.BackgroundTexture && null != popup.BackgroundTexture.Value)
            {
                control.Background.SetTexture(popup.BackgroundTexture.Value, false);
            }
            control.Enable(true);
            Refresh();
            // Hands the control and its close button to CombinedPackagePopup after the control is
            // enabled and filled.
            CombinedPackagePopup.AttachControl(control, control.CloseButton);
        }

        private static void LoadCompleteBackground(NBase.NObject.Resource.Texture resource)
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.FirstPackagePopup;
            // Closed before the texture arrived: it is released instead.
            if (null == popup)
            {
                NBase.NProcess.NPerform.Resource.Unload(resource);
                return;
            }
            if (null != popup.Control)
            {
                popup.Control.Background.SetTexture(resource.Value, false);
            }
        }
    }
}
