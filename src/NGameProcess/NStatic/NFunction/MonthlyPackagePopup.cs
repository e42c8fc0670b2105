/*
 * Shows the monthly package offer, several products at once on one layout of slots, in a popup
 * kept in the shared Static instance. Update collects the monthly products into a dictionary keyed
 * by slot, takes the frame texture and layout from the descriptions, and passes them to Open. Open
 * loads the popup and frame only when none is open, and otherwise just replaces the layout and
 * items. Refresh fills the slots once the control exists, and Close unloads the frame and the
 * popup.
 */
using System.Collections.Generic;
using UnityEngine;
using NGameProcess.NField.NFunction.NResource.NUI;
using ESort = Logic.NTable.NDynamic.EventPackage.ESort;
using Model = NGameObject.NObject.NStatic.NControl.MonthlyPackagePopup;

#pragma warning disable CS1591

namespace NGameProcess.NStatic.NFunction
{
    /// <summary>
    /// The monthly package offer: one layout of product slots on a frame texture, each slot with
    /// its price and the purchases left.
    /// </summary>
    public static class MonthlyPackagePopup
    {
        public static void Open(ClientLogic.Table.NFlyweight.NTexture.Texture.Flyweight frameTexture, int layout, Dictionary<int, Model.ItemInfo> itemInfoTree)
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.MonthlyPackagePopup;
            if (null == popup)
            {
                // With no popup and no frame nothing opens; an open popup keeps its frame and
                // accepts a null one.
                if (null == frameTexture) { return; }
                popup = Loader<Model>.Load(LoadComplete);
                NGameObject.NObject.NStatic.Static.Instance.MonthlyPackagePopup = popup;
                popup.BackgroundImage = NBase.NProcess.NPerform.Resource.AsyncLoadTexture(frameTexture.AssetFlyweight, null, LoadCompleteBackground, null, 200u);
            }
            popup.Layout = layout;
            popup.ItemInfoTree = itemInfoTree;
            // Does nothing until the control is loaded; LoadComplete calls it again at that point.
            Refresh();
        }

        public static void Close()
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.MonthlyPackagePopup;
            if (null == popup) { return; }
            if (null != popup.BackgroundImage)
            {
                NBase.NProcess.NPerform.Resource.Unload(popup.BackgroundImage);
                popup.BackgroundImage = null;
            }
            Loader<Model>.Unload(popup);
            NGameObject.NObject.NStatic.Static.Instance.MonthlyPackagePopup = null;
        }

        /// <summary>
        /// Reads the first six characters as three hex bytes with alpha 255, so "00FF80" gives (0,
        /// 255, 128, 255). byte.Parse throws on characters that are not hex.
        /// </summary>
        private static Color32 parseColor(string color)
        {
            return new Color32(
                byte.Parse(color.Substring(0, 2), System.Globalization.NumberStyles.HexNumber),
                byte.Parse(color.Substring(2, 2), System.Globalization.NumberStyles.HexNumber),
                byte.Parse(color.Substring(4, 2), System.Globalization.NumberStyles.HexNumber), 255);
        }

        /// <summary>
        /// Builds the offer from the monthly products on sale. Each description reads
        /// "frame texture/slot/layout/remain color/price color"; the frame and layout come from the
        /// first product. Without any product the popup closes; an open popup takes the new
        /// items; forceOpenPopup opens it.
        /// </summary>
        public static void Update(bool forceOpenPopup)
        {
            if (false == EventPackage.CanShow())
            {
                Close();
                return;
            }
            ClientLogic.Table.NFlyweight.NTexture.Texture.Flyweight frameTexture = null;
            int layout = -1;
            var itemInfoTree = new Dictionary<int, Model.ItemInfo>();
            foreach (var entry in EventPackage.SelectProduct(ESort.MonthlyPackage))
            {
                string[] desc = entry.Key.Description.Split('/');
                int offset;
                // An entry needs five parts and an integer slot not yet taken; when two products
                // use slot 0, the first one listed keeps it.
                if (5 > desc.Length || false == int.TryParse(desc[1], out offset) || itemInfoTree.ContainsKey(offset)) { continue; }
                if (null == frameTexture)
                {
                    // Looked up only once, from the first entry that passes the slot check.
                    frameTexture = ClientLogic.Table.NFlyweight.NTexture.Texture.Static.Instance.Container.SearchCode(desc[0]);
                }
                // Parsed only while layout is still negative, so the first entry that reaches this
                // line sets it for all entries.
                if (0 > layout && false == int.TryParse(desc[2], out layout)) { continue; }

                var itemInfo = new Model.ItemInfo();
                itemInfo.product = entry.Key;
                itemInfo.purchase = entry.Value.Key;
                itemInfo.localProduct = entry.Value.Value;
                itemInfo.remainCount = EventPackage.GetRemainCount(entry.Key);
                // The slot number is both the dictionary key and productOffset, and Refresh uses
                // it as the index into the layout's Products.
                itemInfo.productOffset = offset;
                itemInfo.remainFontColor = parseColor(desc[3]);
                itemInfo.priceFontColor = parseColor(desc[4]);
                itemInfoTree.Add(offset, itemInfo);
            }
            // Any missing piece closes the popup: no frame code found, no layout, or no entry that
            // passed.
            if (null == frameTexture || 0 > layout || 0 == itemInfoTree.Count)
            {
                Close();
                return;
            }
            if (null != NGameObject.NObject.NStatic.Static.Instance.MonthlyPackagePopup || forceOpenPopup)
            {
                Open(frameTexture, layout, itemInfoTree);
            }
        }

        /// <summary>
        /// Shows the popup's layout only and fills its slots; a layout or slot the control lacks
        /// closes the popup.
        /// </summary>
        private static void Refresh()
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.MonthlyPackagePopup;
            if (null == popup || null == popup.Control) { return; }
            NGameObject.NControl.MonthlyPackagePopup control = popup.Control;
            // A layout number the control has no entry for closes the popup rather than showing
            // nothing.
            if (0 > popup.Layout || popup.Layout >= control.LayoutArray.Length)
            {
                Close();
                return;
            }
            for (int i = 0; i < control.LayoutArray.Length; ++i)
            {
                control.LayoutArray[i].gameObject.SetActive(i == popup.Layout);
            }
            var layout = control.LayoutArray[popup.Layout];
            layout.ResolutionButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NMonthlyPackagePopup.Regulation();
            foreach (KeyValuePair<int, Model.ItemInfo> pair in popup.ItemInfoTree)
            {
                // A slot beyond the layout's Products closes the popup, even after earlier slots
                // were filled. For example, with 3 products per layout, slot 3 closes it.
                if (pair.Key >= layout.Products.Length)
                {
                    Close();
                    return;
                }
                var product = layout.Products[pair.Key];
                product.BuyButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NMonthlyPackagePopup.Buy();
                // Each slot gets its own Buy handler, with its slot number set on the button as
                // the return key.
                product.BuyButton.SetReturnKey(pair.Key);
                product.Price.SetText(pair.Value.localProduct.LocalizedPrice, false);
                product.Price.SetColor(pair.Value.priceFontColor);
                // -1: no limit, so no count is shown.
                product.RemainCount.gameObject.SetActive(0 <= pair.Value.remainCount);
                // The count text is set even when hidden; a count of 0 shows together with the
                // sold-out mark.
                product.RemainCount.SetText(pair.Value.remainCount);
                product.RemainCount.SetColor(pair.Value.remainFontColor);
                product.Soldout.SetActive(0 == pair.Value.remainCount);
            }
        }

        private static void LoadComplete(Model popup)
        {
            NGameObject.NControl.MonthlyPackagePopup control = popup.Control;
            control.CloseButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NMonthlyPackagePopup.Close();
            // Applies a frame that loaded before the control; a frame arriving later is set by
            // LoadCompleteBackground.
            if (null != popup.BackgroundImage && null != popup.BackgroundImage.Value)
            {
                control.Background.SetTexture(popup.BackgroundImage.Value, false);
            }
            control.Enable(true);
            Refresh();
            CombinedPackagePopup.AttachControl(control, control.CloseButton);
        }

        private static void LoadCompleteBackground(NBase.NObject.Resource.Texture resource)
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.MonthlyPackagePopup;
            // Closed before the texture arrived: it is released instead.
            if (null == popup)
            {
                NBase.NProcess.NPerform.Resource.Unload(resource);
                return;
            }
            // While there is no control yet, nothing is set here; LoadComplete sets the background
            // from BackgroundImage once its Value is there.
            if (null != popup.Control)
            {
                popup.Control.Background.SetTexture(resource.Value, false);
            }
        }
    }
}
