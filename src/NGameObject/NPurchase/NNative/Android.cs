/*
 * Connects the game's purchase flow to Google Play billing through AndroidInAppPurchaseManager: it
 * registers the product IDs, connects, loads product details and then re-sends receipts for
 * purchases the store still reports as purchased. Results come back through the manager's static
 * events, which this class turns into the InitializedCallback and PurchaseCallback delegates
 * inherited from StoreListener.Native. One purchase at a time is tracked through _pendingProductID
 * and _pendingOrderNo. Purchase sets them, and they are cleared when the purchase fails or when a
 * consume for the same SKU and order number succeeds. The order number travels to the store as the
 * developer payload string and is parsed back from the purchase JSON.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NGameObject.NPurchase.NNative
{
    /// <summary>
    /// Store-specific implementation that StoreListener.Initialize creates; it reports every
    /// outcome back through the inherited callbacks.
    /// </summary>
    public class Android : StoreListener.Native
    {
        /// <summary>
        /// -2 means no order is pending; StoreListener.IsPending counts an order as pending only
        /// when this value is above zero.
        /// </summary>
        private long _pendingOrderNo = -2;
        /// <summary>
        /// While this holds a non-empty value, Purchase rejects new requests with
        /// "IAP_AlreadyInProgress".
        /// </summary>
        public string _pendingProductID;

        public Android()
        {
        }

        public override string pendingProductID
        {
            get { return _pendingProductID; }
        }

        public override long pendingOrderNo
        {
            get { return _pendingOrderNo; }
        }

        /// <summary>
        /// The handlers are registered before Connect because connecting starts the chain
        /// OnBillingConnected, then RetrieveProducDetails, then OnRetrieveProductsFinised, which
        /// finally raises InitializedCallback. The license key is set first so that it is in place
        /// before the client connects.
        /// </summary>
        public override void Initialize(List<string> procuctIDs)
        {
            AndroidNativeSettings.Instance.base64EncodedPublicKey = ClientLogic.NXml.Config.PublicLicenseKey;

            AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
            AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
            AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;

            // Products are added before Connect so that the detail retrieval started after
            // connecting covers them.
            foreach (var pid in procuctIDs)
            {
                AndroidInAppPurchaseManager.Client.AddProduct(pid);
            }

            AndroidInAppPurchaseManager.Client.Connect();
            Debug.Log("IAP android initializing..");
        }

        /// <summary>
        /// Returns null while billing is not connected or the inventory is not loaded, and also for
        /// an unknown or uninitialized product ID.
        /// </summary>
        public override LocalizedProduct GetProduct(string productID)
        {
            if (AndroidInAppPurchaseManager.Client.IsConnected == false ||
                AndroidInAppPurchaseManager.Client.IsInventoryLoaded == false)
            {
                return null;
            }

            GoogleProductTemplate productTemplate = AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(
                productID);

            if (productTemplate == null)
            {
                return null;
            }

            if (productTemplate.Initialized == false)
            {
                Debug.LogWarning("IAP GetProduct. Not initialized product : " + productID);
                return null;
            }

            // The displayed amount is the micros value plus the same value with its last digit
            // removed, cut down to whole units. For example, 5000000 micros gives "500000";
            // 5000000 + 500000 = 5500000; removing the last six digits leaves "5", which is
            // formatted with thousands separators.
            string temp = productTemplate.PriceAmountMicros.ToString();
            string tempStr = temp.Substring(0, temp.Length - 1);
            string num = (long.Parse(temp) + long.Parse(tempStr)).ToString();
            tempStr = num.Substring(num.Length - 6, 6);
            string num00 = long.Parse(num.Substring(0, num.Length - 6)).ToString("#,###");
            string num01 = num00;

            // The currency text is whatever remains of the store's localized price after spaces,
            // commas, dots and digits are removed, so "$1.99" gives "$". It is then put in front
            // of the computed amount.
            char[] ch = productTemplate.LocalizedPrice.ToCharArray();
            string currnecySymbols = "";
            foreach (char c in ch)
            {
                switch (c)
                {
                    case ' ':
                    case ',':
                    case '.':
                    case '0':
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                    case '8':
                    case '9':
                        continue;
                }
                currnecySymbols += c;
            }

            LocalizedProduct product = new LocalizedProduct();
            product.ProductID = productTemplate.SKU;
            // PriceFloat is parsed back from the formatted string, so it holds the whole-unit
            // amount computed above and not the store's own price.
            product.PriceFloat = (float) Convert.ToDouble(num01);
            product.LocalizedPrice = currnecySymbols + num01;
            product.CurrencyCode = productTemplate.PriceCurrencyCode;
            product.Title = productTemplate.Title;
            product.Description = productTemplate.Description;
            // This is left null because no iOS currency symbol applies to a Google Play product.
            product.CurrencySymbolIOS = null;

            return product;
        }

        /// <summary>
        /// Failures here go straight to PurchaseCallback with an error key. On success the result
        /// comes later through OnProductPurchased.
        /// </summary>
        public override void Purchase(string productID, long payload)
        {
            if (AndroidInAppPurchaseManager.Client.IsConnected == false ||
                AndroidInAppPurchaseManager.Client.IsInventoryLoaded == false)
            {
                PurchaseCallback(null, "IAP_NotInitialized", null);
                return;
            }

            // Only one purchase may be outstanding at a time. The slot is freed by a failed
            // purchase or by a matching successful consume.
            if (string.IsNullOrEmpty(_pendingProductID) == false)
            {
                PurchaseCallback(null, "IAP_AlreadyInProgress", null);
                return;
            }

            _pendingProductID = productID;
            _pendingOrderNo = payload;

            // The payload is sent as the developer payload string; SendReceipt and
            // OnProductConsumed read it back with long.Parse.
            AndroidInAppPurchaseManager.Client.Purchase(productID, payload.ToString());
        }

        /// <summary>
        /// Only productID is passed to the store; orderNo and transactionID are not used here. The
        /// outcome arrives through OnProductConsumed.
        /// </summary>
        public override void Consume(string productID, long orderNo, string transactionID)
        {
            AndroidInAppPurchaseManager.Client.Consume(productID);
        }

        /// <summary>
        /// Re-sends a receipt for each inventory purchase still in the Purchased state and returns
        /// true if at least one was sent. It runs automatically after a successful product
        /// retrieval.
        /// </summary>
        public override bool Restore()
        {
            Debug.Log("IAP RestoreTest purchased count : " + AndroidInAppPurchaseManager.Client.Inventory.Purchases.Count);
            Swift.Infra.Trace.Breadcrumb("Restore. count (" + AndroidInAppPurchaseManager.Client.Inventory.Purchases.Count);

            bool hasRestoreList = false;

            foreach (GooglePurchaseTemplate purchase in AndroidInAppPurchaseManager.Client.Inventory.Purchases)
            {
                // Each property is logged in its own try block, so a property that throws does not
                // stop the remaining breadcrumbs or the restore check.
                try
                {
                    Swift.Infra.Trace.Breadcrumb("IAP Restore OrderId : " + purchase.OrderId);
                }
                catch
                {
                }

                try
                {
                    Swift.Infra.Trace.Breadcrumb("IAP Restore PackageName : " + purchase.PackageName);
                }
                catch
                {
                }

                try
                {
                    Swift.Infra.Trace.Breadcrumb("IAP Restore SKU : " + purchase.SKU);
                }
                catch
                {
                }

                try
                {
                    Swift.Infra.Trace.Breadcrumb("IAP Restore DeveloperPayload : " + purchase.DeveloperPayload);
                }
                catch
                {
                }

                try
                {
                    Swift.Infra.Trace.Breadcrumb("IAP Restore Signature : " + purchase.Signature);
                }
                catch
                {
                }

                try
                {
                    Swift.Infra.Trace.Breadcrumb("IAP Restore Token : " + purchase.Token);
                }
                catch
                {
                }

                try
                {
                    Swift.Infra.Trace.Breadcrumb("IAP Restore Time : " + purchase.Time);
                }
                catch
                {
                }

                try
                {
                    Swift.Infra.Trace.Breadcrumb("IAP Restore OriginalJson : " + purchase.OriginalJson);
                }
                catch
                {
                }

                try
                {
                    Swift.Infra.Trace.Breadcrumb("IAP Restore State : " + purchase.State);
                }
                catch
                {
                }

                if (purchase.State == AndroidInAppPurchaseManager.PurchaseState.Purchased)
                {
                    // A synthetic Ok result is built so that the IsSuccess check in SendReceipt
                    // passes for the stored purchase.
                    BillingResult result = new BillingResult(AndroidInAppPurchaseManager.ResponseCode.Ok, "restore",
                        purchase);
                    SendReceipt(result, true);
                    hasRestoreList = true;
                }
            }

            return hasRestoreList;
        }

        /// <summary>
        /// On success, initialization continues with product retrieval. On failure, initialization
        /// ends here with the mapped error.
        /// </summary>
        private void OnBillingConnected(BillingResult result)
        {
            if (result.IsSuccess == true)
            {
                AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
            }
            else
            {
                string error = GetError(result);

                InitializedCallback(error);
            }
        }

        /// <summary>
        /// Maps a failed BillingResult to one of the string error keys that the callbacks use, and
        /// logs the message and response code. A successful result gives null.
        /// </summary>
        private string GetError(BillingResult result)
        {
            if (result.IsSuccess)
            {
                return null;
            }

            Debug.LogError(result.Message + " / Code : " + result.Response);
            Swift.Infra.Trace.Breadcrumb("IAP GetError " + result.Message);
            Swift.Infra.Trace.Breadcrumb("IAP GetError " + result.Response);

            string error = null;
            // Both user-cancel codes map to the same key. Any code not listed here falls through
            // to "IAP_Undefined".
            switch (result.Response)
            {
                case AndroidInAppPurchaseManager.ResponseCode.Ok:
                    error = null;
                    break;
                case AndroidInAppPurchaseManager.ResponseCode.UserCancled:
                    error = "IAP_UserCancelled";
                    break;
                case AndroidInAppPurchaseManager.ResponseCode.BillingError:
                    error = "IAP_Billing_Unavailable";
                    break;
                case AndroidInAppPurchaseManager.ResponseCode.ProductUnavaliable:
                    error = "IAP_UnavailableProduct";
                    break;
                case AndroidInAppPurchaseManager.ResponseCode.DeveloperError:
                    error = "IAP_Deeveloper_Error";
                    break;
                case AndroidInAppPurchaseManager.ResponseCode.Error:
                    error = "IAP_Error";
                    break;
                case AndroidInAppPurchaseManager.ResponseCode.ItemAlreadAwned:
                    error = "IAP_Already_Owned";
                    break;
                case AndroidInAppPurchaseManager.ResponseCode.ItemNotOwned:
                    error = "IAP_Not_Owned";
                    break;

                case AndroidInAppPurchaseManager.ResponseCode.RESULT_ERROR:
                    error = "IAP_Error_Base";
                    break;
                case AndroidInAppPurchaseManager.ResponseCode.RESULT_SERVICE_UNAVAILABLE:
                    error = "IAP_Server_Exception";
                    break;
                case AndroidInAppPurchaseManager.ResponseCode.RESULT_BAD_RESPONSE:
                    error = "IAP_Bad_Response";
                    break;
                case AndroidInAppPurchaseManager.ResponseCode.RESULT_VERIFICATION_FAILED:
                    error = "IAP_Verification_Failed";
                    break;
                case AndroidInAppPurchaseManager.ResponseCode.RESULT_SEND_INTENT_FAILED:
                    error = "IAP_Intent_Failed";
                    break;
                case AndroidInAppPurchaseManager.ResponseCode.RESULT_USER_CANCELED:
                    error = "IAP_UserCancelled";
                    break;
                case AndroidInAppPurchaseManager.ResponseCode.RESULT_UNKNOWN_PURCHASE_RESPONSE:
                    error = "IAP_Unknown_Purchase_Response";
                    break;
                case AndroidInAppPurchaseManager.ResponseCode.RESULT_MISSING_TOKEN:
                    error = "IAP_Missing_Token";
                    break;
                case AndroidInAppPurchaseManager.ResponseCode.RESULT_UNKNOWN_ERROR:
                    error = "IAP_Unknown";
                    break;
                case AndroidInAppPurchaseManager.ResponseCode.RESULT_SUBSCRIPTIONS_NOT_AVAILABLE:
                    error = "IAP_Subscriptions_Not_Available";
                    break;
                case AndroidInAppPurchaseManager.ResponseCode.RESULT_INVALID_CONSUMPTION:
                    error = "IAP_Invalid_Consumption";
                    break;
                default:
                    error = "IAP_Undefined";
                    break;
            }

            Swift.Infra.Trace.Breadcrumb("IAP GetError " + error);
            return error;
        }

        /// <summary>
        /// Final step of initialization. It always raises InitializedCallback, with null on success
        /// or with the mapped error.
        /// </summary>
        private void OnRetrieveProductsFinised(BillingResult result)
        {
            int availableProducts = 0;

            string error = GetError(result);
            if (result.IsSuccess == true)
            {
                foreach (var product in AndroidInAppPurchaseManager.Client.Inventory.Products)
                {
                    if (product.Initialized == true)
                    {
                        availableProducts++;
                    }

                    if (product.Initialized)
                    {
                        availableProducts++;
                    }
                }

                // On success, restore runs before InitializedCallback, so restored receipts reach
                // PurchaseCallback while StoreListener.Initialized is still false.
                Restore();
            }
            else
            {
                try
                {
                    Debug.LogError("IAP Retrieve Failed : " + result.Message);
                }
                catch
                {
                }
            }

            // The count is only compared with zero to log a warning; it does not change the
            // result.
            if (availableProducts == 0)
            {
                Debug.LogWarning("IAP OnRetrieveProductsFinised. No Products");
            }

            InitializedCallback(error);
        }

        /// <summary>
        /// A successful purchase only sends its receipt. The pending fields stay set until the
        /// product is consumed.
        /// </summary>
        private void OnProductPurchased(BillingResult result)
        {
            if (result.IsSuccess == true)
            {
                SendReceipt(result, false);
            }
            else
            {
                try
                {
                    Debug.LogError("IAP Purchase Failed : " + result.Message);
                }
                catch
                {
                }

                string error = GetError(result);

                PurchaseCallback(null, error, null);

                // The failed order is released so that Purchase accepts a new request.
                _pendingProductID = null;
                _pendingOrderNo = -2;
            }
        }

        /// <summary>
        /// On success, the pending order is released. On failure, the error is reported through
        /// PurchaseCallback with no receipt, and the pending fields are left as they are.
        /// </summary>
        private void OnProductConsumed(BillingResult result)
        {
            if (result.IsSuccess == true)
            {
                try
                {
                    Debug.Log("IAP Consumed ProductID : " + result.Purchase.SKU);
                }
                catch
                {
                }

                // The pending fields are cleared only when running on Android and only when both
                // the SKU and the order number parsed from the purchase JSON match the pending
                // ones.
                if (Application.platform == RuntimePlatform.Android)
                {
                    PurchaseData purcheaData = JsonUtility.FromJson<PurchaseData>(result.Purchase.OriginalJson);
                    long orderNo = long.Parse(purcheaData.developerPayload);

                    if (_pendingProductID == result.Purchase.SKU && _pendingOrderNo == orderNo)
                    {
                        _pendingProductID = null;
                        _pendingOrderNo = -2;
                    }
                }
            }
            else
            {
                try
                {
                    // The exception is thrown and caught at once so that the trace receives an
                    // exception object along with the breadcrumb.
                    throw new Exception("IAP Consume Failed");
                }
                catch (Exception e)
                {
                    Swift.Infra.Trace.Breadcrumb("IAP Consume Failed : " + result.Message);
                    Swift.Infra.Trace.Exception(e);
                }

                string error = GetError(result);

                PurchaseCallback(null, error, null);
            }
        }

        /// <summary>
        /// Builds a Receipt from a successful purchase result and passes it to PurchaseCallback;
        /// failed results send nothing. The order number comes from the purchase JSON's developer
        /// payload, and the signature becomes StoreReceipt.
        /// </summary>
        private void SendReceipt(BillingResult result, bool isRestore)
        {
            if (result.IsSuccess)
            {
                PurchaseData purchase = JsonUtility.FromJson<PurchaseData>(result.Purchase.OriginalJson);

                Receipt rceipt = new Receipt();
                rceipt.OrderNo = long.Parse(purchase.developerPayload);
                // Restored purchases are marked DryRun, while new purchases are marked None.
                rceipt.RestoreType = isRestore ? Receipt.Restore.DryRun : Receipt.Restore.None;
                rceipt.ProductID = result.Purchase.SKU;
                rceipt.TransactionID = result.Purchase.OrderId;
                rceipt.StoreReceipt = result.Purchase.Signature;

                GoogleProductTemplate skuDetails =
                    AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(rceipt.ProductID);
                // The Android-specific block is filled only when product details are found in the
                // inventory; otherwise it stays unset.
                if (skuDetails != null)
                {
                    rceipt.android = new Receipt.AndroidRecipt();
                    rceipt.android.skuDetails = skuDetails.OriginalJson;
                    rceipt.android.purchaseData = result.Purchase.OriginalJson;
                    rceipt.android.dataSignature = result.Purchase.Signature;
                    rceipt.android.purchaseToken = result.Purchase.Token;
                    rceipt.android.campaignId = null;
                }

                if (PurchaseCallback != null)
                {
                    PurchaseCallback(rceipt, null, null);
                }
            }
        }
        
        /// <summary>
        /// Field names match the keys of Google's purchase JSON so that JsonUtility can fill them.
        /// Only developerPayload is read in this class.
        /// </summary>
        public class PurchaseData
        {
            public string orderId;
            public string packageName;
            public string productId;
            public string purchaseTime;
            public string purchaseState;
            public string developerPayload;
            public string purchaseToken;
        }
    }
}
