/*
 * Manages one purchase popup, held in the shared Static.Instance.PurchasePopup slot. Both Open
 * overloads resolve what to sell and load the popup UI through the Loader with LoadComplete as its
 * callback. They then set Product, Purchase and a formatted Description on the returned control.
 * LoadComplete attaches the button handlers and shows the text, and Confirm sends the approval
 * request while hiding the popup behind a loading indicator. Close unloads the popup and empties
 * the slot, and user-facing notices go through NotifyMessage.
 */
using UnityEngine;
using System;

namespace NGameProcess.NStatic.NFunction
{
    public static class PurchasePopup
    {
       
        /// <summary>
        /// Opens the popup for an already-resolved package product and its store-side localized
        /// product, returning without effect when the product is null.
        /// </summary>
        public static void Open(Logic.NTable.NDynamic.EventPackage.Product product, Logic.NTable.NDynamic.Purchase purchase, NGameObject.NPurchase.LocalizedProduct localProduct)
        {
            if(product == null)
            {
                return;
            }
            
            // A missing local product is recorded through a thrown and caught exception.
            // Open then returns without registering a popup.
            if(localProduct == null)
            {
                try
                {
                    // The breadcrumb carries the product index and description, which the
                    // exception logged next does not include.
                    Swift.Infra.Trace.Breadcrumb("Product : " + product.Index + "(" + product.Description + ") has no local product");
                    throw new Exception("Package product has no local product");
                }
                catch (Exception e)
                {
                    Swift.Infra.Trace.Exception(e);
                }
                return;
            }

            // A non-null slot means a popup is open or still loading, so a second Open is ignored
            // rather than replacing it.
            if (NGameObject.NObject.NStatic.Static.Instance.PurchasePopup != null)
            {
                return;
            }
            
            // The slot is filled at once with the control returned by Load, so later Open calls
            // see it as busy and LoadComplete's assertion can compare against it.
            NGameObject.NObject.NStatic.Static.Instance.PurchasePopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NStatic.NControl.PurchasePopup>.Load(LoadComplete);

            NGameObject.NObject.NStatic.Static.Instance.PurchasePopup.Product = product;
            NGameObject.NObject.NStatic.Static.Instance.PurchasePopup.Purchase = purchase;

			// The format string receives the store title and the localized price as its two
			// arguments, in that order.
			string nameFormat = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIPurchasePopup_ProductNameFormat");
			// LoadComplete shows objectControl.Description, so this value must be set on the
			// control before that callback runs.
			string description = string.Format(nameFormat, localProduct.Title, localProduct.LocalizedPrice);
			NGameObject.NObject.NStatic.Static.Instance.PurchasePopup.Description = description;
        }

        /// <summary>
        /// Runs the same lookup as Open(string) but only reports a result: false with a wrong-PID
        /// notice when no web package matches, and false without a notice when no product is in its
        /// time window or the count limit yields a positive maximum.
        /// </summary>
        public static bool CanPurchase(string productID)
        {
            Logic.NTable.NDynamic.Purchase purchaseData = null;
            Logic.NTable.NDynamic.EventPackage packageData = null;
            // Takes the first purchase entry whose Code equals productID and whose event package
            // exists and is WebPackage. packageData can keep a rejected package, so the check
            // below also needs purchaseData.
            foreach (var item in Logic.NTable.NDynamic.Static.Instance.PurchaseContainer.Tree)
            {
                if (!item.Value.Code.Equals(productID))
                    continue;
                packageData = Logic.NTable.NDynamic.Static.Instance.EventPackageContainer.Search(item.Value.EventPackageIndex);
                if (packageData == null)
                    continue;
                if (packageData.Sort != Logic.NTable.NDynamic.EventPackage.ESort.WebPackage)
                    continue;
                purchaseData = item.Value;
                break;
            }

            if (purchaseData == null || packageData == null)
            {
                NotifyMessage("Purchase_WrongPID");
                return false;
            }

            Logic.NTable.NDynamic.EventPackage.Product lPackageProductData = null;
            DateTime lTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            // A product qualifies when Begin <= now < Expire. With Begin 10:00 and Expire 12:00,
            // it is taken at 10:00 and skipped at 12:00, and the first qualifying product in tree
            // order wins.
            foreach (var lProductPair in packageData.ProductTree)
            {
                //적용되어있는 프로모션에 해당한다면
                if (lProductPair.Value.Expire <= lTime)
                    continue;
                if (lProductPair.Value.Begin > lTime)
                    continue;
                lPackageProductData = lProductPair.Value;
                break;
            }

            if (lPackageProductData == null)
                return false;

            int lMaximumCount = 0;
            // Only reached when an in-window product exists for the package found above.
            CountLimit.GetCountLimit(lPackageProductData.Package.CountLimit, out lMaximumCount);

            // Any positive maximum makes this return false, and only a maximum of zero gives true.
            if (lMaximumCount > 0)
                return false;

            return true;
        }

        /// <summary>
        /// Opens the popup from a store product ID, using the same web-package and time-window
        /// lookup as CanPurchase but without the count-limit check, and logging an error when no
        /// entry matches.
        /// </summary>
        public static void Open(string productID)
        {
            // Checked before the table search, so no lookup runs while a popup is registered.
            if(NGameObject.NObject.NStatic.Static.Instance.PurchasePopup != null)
            {
                return;
            }

            Logic.NTable.NDynamic.Purchase purchaseData = null;
            Logic.NTable.NDynamic.EventPackage packageData = null;
            foreach (var item in Logic.NTable.NDynamic.Static.Instance.PurchaseContainer.Tree)
            {
                if (!item.Value.Code.Equals(productID))
                    continue;
                packageData = Logic.NTable.NDynamic.Static.Instance.EventPackageContainer.Search(item.Value.EventPackageIndex);
                if (packageData == null)
                    continue;
                if(packageData.Sort != Logic.NTable.NDynamic.EventPackage.ESort.WebPackage)
                    continue;
                purchaseData = item.Value;
                break;
            }

            if(purchaseData == null || packageData == null)
            {
                UnityEngine.Debug.LogError("PurchasePopup OpenFail : " + productID);
                NotifyMessage("Purchase_WrongPID");
                return;
            }

            Logic.NTable.NDynamic.EventPackage.Product lPackageProductData = null;
            DateTime lTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            foreach (var lProductPair in packageData.ProductTree)
            {
                //적용되어있는 프로모션에 해당한다면
                if (lProductPair.Value.Expire <= lTime)
                    continue;
                if (lProductPair.Value.Begin > lTime)
                    continue;
                lPackageProductData = lProductPair.Value;
                break;
            }

            var productData = NGameObject.NPurchase.Static.Instance.Market.GetLocalProduct(purchaseData.Code);
            // When the market has no local product for the code, this returns with no notice or
            // log, and nothing is registered.
            if(productData == null)
            {
                return;
            }
            NGameObject.NObject.NStatic.Static.Instance.PurchasePopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NStatic.NControl.PurchasePopup>.Load(LoadComplete);

            // This is null when no product was in its window, and Confirm then closes the popup
            // instead of sending.
            NGameObject.NObject.NStatic.Static.Instance.PurchasePopup.Product = lPackageProductData;
            NGameObject.NObject.NStatic.Static.Instance.PurchasePopup.Purchase = purchaseData;

            string nameFormat = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIPurchasePopup_ProductNameFormat");
            string description = string.Format(nameFormat, productData.Title, productData.LocalizedPrice);
            NGameObject.NObject.NStatic.Static.Instance.PurchasePopup.Description = description;
        }
        
        /// <summary>
        /// Loader callback for the loaded control, expected to be the same object Open stored in
        /// the slot.
        /// </summary>
        private static void LoadComplete(NGameObject.NObject.NStatic.NControl.PurchasePopup objectControl)
        {
            Swift.Infra.Trace.Assert(objectControl == NGameObject.NObject.NStatic.Static.Instance.PurchasePopup);

            NGameObject.NControl.PurchasePopup uiPurchasePopup = objectControl.Control;
            uiPurchasePopup.Enable(true);

			// New handler instances are attached on each load, so each popup gets its own cancel,
			// confirm and regulation handlers.
			uiPurchasePopup.CancelButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NPurchasePopup.Cancel();
			uiPurchasePopup.ConfirmButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NPurchasePopup.Confirm();
            uiPurchasePopup.RegulationButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NPurchasePopup.Regulation();
            uiPurchasePopup.ValueText.SetText(objectControl.Description, false);

            // When Restore returns true, the popup is hidden but stays registered, and the loading
            // indicator stays up until Close hides it.
            bool isPendingState = NGameObject.NPurchase.Static.Instance.Market.Restore();
            if(isPendingState)
            {
                uiPurchasePopup.HideVisible();
                NGameProcess.NField.NFunction.NResource.NUI.LoadingIndicator.Show();
                NotifyMessage("Purchase_RestorePending");
            }
        }

        /// <summary>
        /// Does nothing when no popup is registered. Otherwise it unloads the popup, empties the
        /// slot so Open works again, and hides any indicator shown by Confirm or LoadComplete.
        /// </summary>
        public static void Close()
        {
            if(NGameObject.NObject.NStatic.Static.Instance.PurchasePopup == null)
            {
                return;
            }

            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NStatic.NControl.PurchasePopup>.Unload(
                NGameObject.NObject.NStatic.Static.Instance.PurchasePopup);
            NGameObject.NObject.NStatic.Static.Instance.PurchasePopup = null;

            NGameProcess.NField.NFunction.NResource.NUI.LoadingIndicator.Hide();
        }

        /// <summary>
        /// Ignores the call when no popup or UI control exists.
        /// </summary>
        public static void Confirm()
        {
            NGameObject.NObject.NStatic.NControl.PurchasePopup purchasePopup = NGameObject.NObject.NStatic.Static.Instance.PurchasePopup;
            if (purchasePopup == null || null == purchasePopup.Control)
            {
                return;
            }

            // With no product or purchase there is nothing to send, so the popup is closed
            // instead.
            if (purchasePopup.Product == null || purchasePopup.Purchase == null)
            {
                Close();
                return;
            }

            // While a market transaction is pending, only a notice is shown and the popup stays
            // visible.
            if (NGameObject.NPurchase.Static.Instance.Market.IsPending())
            {
                NotifyMessage("Purchase_Pending");
                return;
            }

            // Sends the purchase table index with the package product index. The popup is then
            // hidden but not closed, so the slot stays set and further Open calls are ignored
            // until Close.
            Logic.NPerform.NGame.NPurchase.QA_Approval.Send(purchasePopup.Purchase.Index, purchasePopup.Product.Index);
            purchasePopup.Control.HideVisible();

            NGameProcess.NField.NFunction.NResource.NUI.LoadingIndicator.Show();
        }

        /// <summary>
        /// Sends the message to the lobby and the field separately: to both when both exist, and to
        /// neither when neither exists.
        /// </summary>
        private static void NotifyMessage(string msgCode)
        {
            if (NGameObject.NObject.Static.Instance.Lobby != null)
            {
                NGameProcess.NLobby.NFunction.NUI.SystemMessage.Notify(msgCode);
            }

            if (NGameObject.NObject.Static.Instance.Field != null)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(msgCode);
            }
        }
    }
}
