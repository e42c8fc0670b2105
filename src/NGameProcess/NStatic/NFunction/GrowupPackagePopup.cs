/*
 * Shows the growth package offer for one product in a popup kept in the shared Static instance.
 * Update picks the first product with four description parts and purchases left. Open parses its
 * slot and color, falling back to the generic PurchasePopup when they are malformed. Open always
 * closes the old popup and loads a new one with two textures. The control and each texture arrive
 * through callbacks in any order, and each arrival calls Refresh, which shows only the product's
 * slot once the control exists.
 */
using UnityEngine;
using NGameProcess.NField.NFunction.NResource.NUI;
using ESort = Logic.NTable.NDynamic.EventPackage.ESort;
using Product = Logic.NTable.NDynamic.EventPackage.Product;
using Purchase = Logic.NTable.NDynamic.Purchase;
using LocalizedProduct = NGameObject.NPurchase.LocalizedProduct;
using Model = NGameObject.NObject.NStatic.NControl.GrowupPackagePopup;

#pragma warning disable CS1591

namespace NGameProcess.NStatic.NFunction
{
    /// <summary>
    /// The growth package offer. Its description gives, split by '/', the background texture,
    /// the product texture, the slot of the product and the price color (RRGGBB).
    /// </summary>
    public static class GrowupPackagePopup
    {
        public static void Open(Purchase purchase, Product product, LocalizedProduct localProduct, string background, string productImage, string sortOffset, string fontColor)
        {
            int offset;
            // These checks decide the fallback: a slot that is not an integer, or a color shorter
            // than six characters, sends the product to PurchasePopup instead. For example, slot
            // "x" or color "FFF" fall back, while slot "1" with color "FFAA00" goes on.
            if (false == int.TryParse(sortOffset, out offset) || 6 > fontColor.Length)
            {
                PurchasePopup.Open(product, purchase, localProduct);
                return;
            }

            // Unlike the first and monthly popups, any open popup is closed and its textures
            // released, so each Open starts a fresh popup.
            Close();
            Model popup = Loader<Model>.Load(LoadComplete);
            NGameObject.NObject.NStatic.Static.Instance.GrowupPackagePopup = popup;
            popup.Purchase = purchase;
            popup.Product = product;
            popup.LocalProduct = localProduct;
            popup.SortOffset = offset;
            // Each pair of characters is one hex byte and alpha is fixed at 255, so "FFAA00" gives
            // (255, 170, 0, 255); characters after the sixth are ignored.
            popup.FontColor = new Color32(
                byte.Parse(fontColor.Substring(0, 2), System.Globalization.NumberStyles.HexNumber),
                byte.Parse(fontColor.Substring(2, 2), System.Globalization.NumberStyles.HexNumber),
                byte.Parse(fontColor.Substring(4, 2), System.Globalization.NumberStyles.HexNumber), 255);
            popup.BackgroundTexture = loadTexture(background);
            popup.ProductTexture = loadTexture(productImage);
        }

        private static NBase.NObject.Resource.Texture loadTexture(string code)
        {
            var texture = ClientLogic.Table.NFlyweight.NTexture.Texture.Static.Instance.Container.SearchCode(code);
            // An unknown code leaves the texture null, and Refresh then skips that image.
            if (null == texture) { return null; }
            // Both textures share LoadCompleteTexture, which redraws the whole popup rather than
            // telling them apart.
            return NBase.NProcess.NPerform.Resource.AsyncLoadTexture(texture.AssetFlyweight, null, LoadCompleteTexture, null, 200u);
        }

        public static void Close()
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.GrowupPackagePopup;
            if (null == popup) { return; }
            if (null != popup.BackgroundTexture) { NBase.NProcess.NPerform.Resource.Unload(popup.BackgroundTexture); }
            if (null != popup.ProductTexture) { NBase.NProcess.NPerform.Resource.Unload(popup.ProductTexture); }
            popup.BackgroundTexture = null;
            popup.ProductTexture = null;
            Loader<Model>.Unload(popup);
            NGameObject.NObject.NStatic.Static.Instance.GrowupPackagePopup = null;
        }

        /// <summary>
        /// Offers the first growth product that can still be bought; without one the popup
        /// closes. An open popup takes the product; forceOpenPopup opens it.
        /// </summary>
        public static void Update(bool forceOpenPopup)
        {
            if (false == EventPackage.CanShow())
            {
                Close();
                return;
            }
            foreach (var entry in EventPackage.SelectProduct(ESort.GrowupPackage))
            {
                string[] desc = entry.Key.Description.Split('/');
                // Products with fewer than four parts or none left are skipped. For example,
                // "bg/item/1" is skipped while "bg/item/1/FFFFFF" is taken.
                if (4 > desc.Length || 0 == EventPackage.GetRemainCount(entry.Key)) { continue; }
                if (null != NGameObject.NObject.NStatic.Static.Instance.GrowupPackagePopup || forceOpenPopup)
                {
                    Open(entry.Value.Key, entry.Key, entry.Value.Value, desc[0], desc[1], desc[2], desc[3]);
                }
                // Returns after the first usable product even when nothing was opened.
                return;
            }
            Close();
        }

        /// <summary>
        /// Only the product's slot is shown, with its price in the product's color.
        /// </summary>
        private static void Refresh()
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.GrowupPackagePopup;
            if (null == popup || null == popup.Control) { return; }
            NGameObject.NControl.GrowupPackagePopup control = popup.Control;
            // BuyButtons, ProductImages, PriceText and RemainTimeText are indexed alike, so the
            // other three arrays need at least BuyButtons' length. With 3 slots and SortOffset 1,
            // only the second entry of each stays active.
            for (int i = 0; i < control.BuyButtons.Length; ++i)
            {
                bool shown = i == popup.SortOffset;
                control.BuyButtons[i].gameObject.SetActive(shown);
                control.ProductImages[i].gameObject.SetActive(shown);
                control.PriceText[i].gameObject.SetActive(shown);
                control.RemainTimeText[i].gameObject.SetActive(shown);
            }
            // Checked after the loop, so every slot is hidden before a slot the control lacks
            // closes the popup.
            if (popup.SortOffset >= control.BuyButtons.Length)
            {
                Close();
                return;
            }
            control.BuyButtons[popup.SortOffset].Handler = new NGameProcess.NStatic.NHandler.NControl.NGrowupPackagePopup.Buy();
            control.PriceText[popup.SortOffset].SetText(popup.LocalProduct.LocalizedPrice, false);
            control.PriceText[popup.SortOffset].SetColor(popup.FontColor);
            // Value is null until a texture has loaded; each later arrival calls Refresh again,
            // which sets it then.
            if (null != popup.BackgroundTexture && null != popup.BackgroundTexture.Value)
            {
                control.BackgroundImage.SetTexture(popup.BackgroundTexture.Value, false);
            }
            if (null != popup.ProductTexture && null != popup.ProductTexture.Value)
            {
                control.ProductImages[popup.SortOffset].SetTexture(popup.ProductTexture.Value, false);
            }
        }

        private static void LoadComplete(Model popup)
        {
            NGameObject.NControl.GrowupPackagePopup control = popup.Control;
            control.CloseButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NGrowupPackagePopup.Close();
            control.RegulationButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NGrowupPackagePopup.Regulation();
            control.Enable(true);
            Refresh();
            CombinedPackagePopup.AttachControl(control, control.CloseButton);
        }

        private static void LoadCompleteTexture(NBase.NObject.Resource.Texture resource)
        {
            // Closed before the texture arrived: it is released instead.
            if (null == NGameObject.NObject.NStatic.Static.Instance.GrowupPackagePopup)
            {
                NBase.NProcess.NPerform.Resource.Unload(resource);
                return;
            }
            Refresh();
        }
    }
}
