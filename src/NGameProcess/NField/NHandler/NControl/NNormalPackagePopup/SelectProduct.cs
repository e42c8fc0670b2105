/*
 * Handles a tap on one item in the normal package popup. OnDown records the product list's
 * vertical scroll position, and OnUp compares it with the current position so that a drag is not
 * taken as a tap. A real tap opens a popup chosen by the tapped item's package sort: growup,
 * first, monthly, royal, or the plain purchase popup for any other sort. For monthly and royal
 * packages, OnUp builds the popup's item list from the normal-package products on sale at the
 * current server time. It follows each product's slash-separated description to a product of the
 * matching package. scrollBeginValue is the only state, and it links the down and up events.
 */
using System.Collections.Generic;
using UnityEngine;

using NGameObject.NObject;
using NGameProcess.NStatic;

namespace NGameProcess.NField.NHandler.NControl.NNormalPackagePopup
{
	public class SelectProduct : NBase.NObject.IHandler
	{
		#region Constructor

		public SelectProduct()
		{
		}

		#endregion

		#region IHandler implements
		
		/// <summary>
		/// Truncates the panel's local y to an int. When the popup or its control is missing,
		/// nothing is stored and the previous value stays for the next release.
		/// </summary>
		public void OnDown()
		{
			var ui = Static.Instance.Field.NormalPackagePopup;
			if (null == ui || null == ui.Control)
			{
				return;
			}

			this.scrollBeginValue = (int)ui.Control.ProductList.DraggablePanel.transform.localPosition.y;
		}
		
		public void OnLongDown()
		{
		}
		
		public void OnHover()
		{
		}
		
		public void OnUp()
		{
			// The pressed component's return key must be a NormalPackagePopupItem; a null or
			// different key ends the handler without opening anything.
			var btn = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NControl.NNormalPackagePopup.NormalPackagePopupItem;
			if (null == btn)
			{
				return;
			}
			
			var ui = Static.Instance.Field.NormalPackagePopup;
			if (null != ui && null != ui.Control)
			{
				var moveY = (int)ui.Control.ProductList.DraggablePanel.transform.localPosition.y;
				// A vertical move of more than 50 units counts as a scroll, not a tap. A press at
				// y=120 and a release at y=180 differ by 60 and return here, while 120 to 160
				// differs by 40 and goes on. If the popup is gone at release, the check is skipped
				// and the tap goes through.
				if (50 < Mathf.Abs(moveY - this.scrollBeginValue))
				{
					return;
				}
			}

            if (btn.LinkProduct.Package.Sort == Logic.NTable.NDynamic.EventPackage.ESort.GrowupPackage)
            {
                // A growup product's description needs at least four slash-separated parts, which
                // become the four text arguments in order. 'a/b/c/d' passes desc[0] to desc[3],
                // while 'a/b/c' has only three parts and falls back to the plain purchase popup.
                string[] desc = btn.LinkProduct.Description.Split('/');

                if (4 <= desc.Length)
                {
                    NGameProcess.NStatic.NFunction.GrowupPackagePopup.Open(btn.Purchase, btn.Product, btn.LocalProduct, desc[0], desc[1], desc[2], desc[3]);
                }
                else
                {
                    NGameProcess.NStatic.NFunction.PurchasePopup.Open(btn.Product, btn.Purchase, btn.LocalProduct);
                }
            }
            else if (btn.LinkProduct.Package.Sort == Logic.NTable.NDynamic.EventPackage.ESort.FirstPackage)
            {
                NGameProcess.NStatic.NFunction.FirstPackagePopup.Open(btn.Purchase, btn.Product, btn.LocalProduct, btn.LinkProduct.Description);
            }
            else if (btn.LinkProduct.Package.Sort == Logic.NTable.NDynamic.EventPackage.ESort.MonthlyPackage)
            {
                // Item infos are keyed by the product offset read from each linked product's
                // description, so each offset appears once; a later product with an offset already
                // seen is skipped.
                var iteminfos = new Dictionary<int, NGameObject.NObject.NStatic.NControl.MonthlyPackagePopup.ItemInfo>();
                var products = new List<Logic.NTable.NDynamic.EventPackage.Product>();
                // Fills products with the NormalPackage-sorted products for the current server
                // time. The loop keeps only those whose description points at a monthly package.
                Logic.NTable.NDynamic.Static.Instance.EventPackageContainer.SelectProduct(Swift.Infra.Clock.Static.ServerTime.LocalTime(), Logic.NTable.NDynamic.EventPackage.ESort.NormalPackage, products);

                // limitLevel stays -1 and frameTexture stays null until a linked product supplies
                // them; after that, later products do not change them.
                int limitLevel = -1;
                ClientLogic.Table.NFlyweight.NTexture.Texture.Flyweight frameTexture = null;

                foreach (Logic.NTable.NDynamic.EventPackage.Product product in products)
                {
                    // The normal product's description must have at least three slash-separated
                    // fields: field 1 is a package index and field 2 a key into that package's
                    // ProductTree. 'x/12/3' leads to entry 3 of package 12. Field 0 is not read
                    // here.
                    string[] desc = product.Description.Split('/');
                    if (3 > desc.Length)
                        continue;
                    int packageIndex = 0;
                    if (false == int.TryParse(desc[1], out packageIndex))
                        continue;


                    Logic.NTable.NDynamic.EventPackage package = Logic.NTable.NDynamic.Static.Instance.EventPackageContainer.Search(packageIndex);
                    if (null == package || Logic.NTable.NDynamic.EventPackage.ESort.MonthlyPackage != package.Sort)
                        continue;
                    int productIndex = 0;
                    if (false == int.TryParse(desc[2], out productIndex))
                        continue;


                    Logic.NTable.NDynamic.EventPackage.Product productInfo = null;
                    if (false == package.ProductTree.TryGetValue(productIndex, out productInfo))
                        continue;

                    
                    // The linked monthly product's description needs five fields, read in order as
                    // texture code, product offset, limit level and two colour strings.
                    var productDesc = productInfo.Description.Split('/');
                    if (5 > productDesc.Length)
                        continue;
                    // The texture comes from the first product that reaches this line, even if
                    // that product is then dropped for a bad offset, limit level, purchase or
                    // local product.
                    if (null == frameTexture)
                        frameTexture = ClientLogic.Table.NFlyweight.NTexture.Texture.Static.Instance.Container.SearchCode(productDesc[0]);

                    int productOffset = 0;
                    if (false == int.TryParse(productDesc[1], out productOffset))
                        continue;
                    if (iteminfos.ContainsKey(productOffset))
                        continue;

                    // The limit level is parsed only while still negative. A failed TryParse sets
                    // it to 0 and skips this product, so later products no longer parse it.
                    if (0 > limitLevel)
                    {
                        if (false == int.TryParse(productDesc[2], out limitLevel))
                            continue;
                    }

                    // The purchase entry is found by the product's Package value, and the store's
                    // local product by that purchase's code; if either is missing, the product is
                    // dropped.
                    var purchase = Logic.NTable.NDynamic.Static.Instance.PurchaseContainer.Search(product.Package);
                    if (null == purchase)
                        continue;

                    var localProduct = NGameObject.NPurchase.Static.Instance.Market.GetLocalProduct(purchase.Code);
                    if (null == localProduct)
                        continue;
                    
                    var iteminfo = new NGameObject.NObject.NStatic.NControl.MonthlyPackagePopup.ItemInfo();
                    iteminfo.purchase = purchase;
                    iteminfo.product = product;
                    iteminfo.localProduct = localProduct;
                    iteminfo.remainCount = -1;
                    iteminfo.productOffset = productOffset;

                    string remainFontColor = productDesc[3];
                    // Each colour string is read two hex digits at a time from offsets 0, 2 and 4
                    // and passed to Color32 in that order with alpha 255. '10FF20' gives 0x10,
                    // 0xFF, 0x20. A string shorter than six characters or with non-hex digits
                    // throws instead of being skipped.
                    byte remainFontRed = byte.Parse(remainFontColor.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
                    byte remainFontBlue = byte.Parse(remainFontColor.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
                    byte remainFontGreen = byte.Parse(remainFontColor.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
                    iteminfo.remainFontColor = new Color32(remainFontRed, remainFontBlue, remainFontGreen, 255);

                    string priceFontColor = productDesc[4];
                    byte priceFontRed = byte.Parse(priceFontColor.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
                    byte priceFontBlue = byte.Parse(priceFontColor.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
                    byte priceFontGreen = byte.Parse(priceFontColor.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
                    iteminfo.priceFontColor = new Color32(priceFontRed, priceFontBlue, priceFontGreen, 255);

                    iteminfos.Add(productOffset, iteminfo);
                }

                // If no product reached the texture lookup, the popup opens with a null texture, a
                // limit level of -1 and an empty dictionary.
                NGameProcess.NStatic.NFunction.MonthlyPackagePopup.Open(frameTexture, limitLevel, iteminfos);
            }
            else if (btn.LinkProduct.Package.Sort == Logic.NTable.NDynamic.EventPackage.ESort.RoyalPackage)
            {
                // Builds royal items the same way as the monthly branch. The differences are that
                // the linked product needs only three description fields (texture code, offset,
                // limit level) and no remain count or colours are set.
                var iteminfos = new Dictionary<int, NGameObject.NObject.NStatic.NControl.RoyalPackagePopup.ItemInfo>();
                var products = new List<Logic.NTable.NDynamic.EventPackage.Product>();
                Logic.NTable.NDynamic.Static.Instance.EventPackageContainer.SelectProduct(Swift.Infra.Clock.Static.ServerTime.LocalTime(), Logic.NTable.NDynamic.EventPackage.ESort.NormalPackage, products);

                int limitLevel = -1;
                ClientLogic.Table.NFlyweight.NTexture.Texture.Flyweight frameTexture = null;

                foreach (Logic.NTable.NDynamic.EventPackage.Product product in products)
                {
                    string[] desc = product.Description.Split('/');
                    if (3 > desc.Length)
                        continue;
                    int packageIndex = 0;
                    if (false == int.TryParse(desc[1], out packageIndex))
                        continue;


                    Logic.NTable.NDynamic.EventPackage package = Logic.NTable.NDynamic.Static.Instance.EventPackageContainer.Search(packageIndex);
                    if (null == package || Logic.NTable.NDynamic.EventPackage.ESort.RoyalPackage != package.Sort)
                        continue;
                    int productIndex = 0;
                    if (false == int.TryParse(desc[2], out productIndex))
                        continue;


                    Logic.NTable.NDynamic.EventPackage.Product productInfo = null;
                    if (false == package.ProductTree.TryGetValue(productIndex, out productInfo))
                        continue;


                    var productDesc = productInfo.Description.Split('/');
                    if (3 > productDesc.Length)
                        continue;
                    if (null == frameTexture)
                        frameTexture = ClientLogic.Table.NFlyweight.NTexture.Texture.Static.Instance.Container.SearchCode(productDesc[0]);

                    int productOffset = 0;
                    if (false == int.TryParse(productDesc[1], out productOffset))
                        continue;
                    if (iteminfos.ContainsKey(productOffset))
                        continue;

                    if (0 > limitLevel)
                    {
                        if (false == int.TryParse(productDesc[2], out limitLevel))
                            continue;
                    }

                    var purchase = Logic.NTable.NDynamic.Static.Instance.PurchaseContainer.Search(product.Package);
                    if (null == purchase)
                        continue;

                    var localProduct = NGameObject.NPurchase.Static.Instance.Market.GetLocalProduct(purchase.Code);
                    if (null == localProduct)
                        continue;

                    var iteminfo = new NGameObject.NObject.NStatic.NControl.RoyalPackagePopup.ItemInfo();
                    iteminfo.purchase = purchase;
                    iteminfo.product = product;
                    iteminfo.localProduct = localProduct;

                    iteminfos.Add(productOffset, iteminfo);
                }

                NGameProcess.NStatic.NFunction.RoyalPackagePopup.Open(frameTexture, limitLevel, iteminfos);
            }
            else
            {
                // Every other package sort goes straight to the plain purchase popup with the
                // item's own product data.
                NGameProcess.NStatic.NFunction.PurchasePopup.Open(btn.Product, btn.Purchase, btn.LocalProduct);
            }
		}

		#endregion

		#region Ghost Implant

		/// <summary>
		/// Truncated y of the product list when the press began; OnUp reads it for the 50-unit drag
		/// threshold.
		/// </summary>
		private int scrollBeginValue;

		#endregion
	}
}
