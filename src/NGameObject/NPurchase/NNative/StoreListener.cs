/*
 * Exposes a store-independent purchase API for the game and forwards each call to a
 * StoreListener.Native implementation, which Initialize always creates as Android. The native
 * layer reports back through InitializedCallback and PurchaseCallback. OnInitialized sets
 * Initialized when no error is given, and OnPurchaseFinished hides the loading indicator that
 * Purchase showed before forwarding receipts and errors to the game's own callbacks. Pending-order
 * state is read from the native layer rather than stored here.
 */
using System;
using System.Collections.Generic;

namespace NGameObject.NPurchase.NNative
{
    public class StoreListener
    {
        private StoreListener.Native native;
        public Action<string> InitializedCallback;
        public Action<Receipt, string> PurchaseCallback;

        /// <summary>
        /// This becomes true only when OnInitialized receives a null or empty error. Restore and
        /// GetProduct return early until then.
        /// </summary>
        public bool Initialized;


        private bool m_PurchaseInProgress;

        private string pendingProductID
        {
            get { return native.pendingProductID; }
        }

        private long pendingOrderNo
        {
            get { return native.pendingOrderNo; }
        }


        /// <summary>
        /// A second call is ignored and logged, whether initialization already succeeded or is
        /// still in progress, because native is already set in both cases.
        /// </summary>
        public void Initialize(List<string> productIDs)
        {
            if (Initialized == true)
            {
                UnityEngine.Debug.LogError("IAP Already Initialized.");
                return;
            }

            if (native != null)
            {
                UnityEngine.Debug.LogError("IAP native is not null.");
                return;
            }

            native = new Android();

            // The callbacks are subscribed before native.Initialize, because the native layer
            // reports its results through them.
            native.InitializedCallback += OnInitialized;
            native.PurchaseCallback += OnPurchaseFinished;

            native.Initialize(productIDs);
        }

        /// <summary>
        /// Invalid input is reported directly to the game's callback before the loading indicator
        /// is shown. Once the request reaches the native layer, the indicator stays up until
        /// OnPurchaseFinished hides it.
        /// </summary>
        public void Purchase(string productID, long payload)
        {
            if (string.IsNullOrEmpty(productID))
            {
                Crittercism.LeaveBreadcrumb("IAP purchase fail : productID is empty.");

                PurchaseCallback(null, "IAP_InvalidProductID");
                return;
            }

            if (native == null)
            {
                Crittercism.LeaveBreadcrumb("IAP purchase fail : Not initialized.");

                PurchaseCallback(null, "IAP_NotInitialized");
                return;
            }

            Crittercism.LeaveBreadcrumb("IAP Purchasing: " + productID + "," + payload);

            NGameProcess.NField.NFunction.NResource.NUI.LoadingIndicator.Show();

            native.Purchase(productID, payload);
        }

        public bool Restore()
        {
            if (Initialized == false)
            {
                return false;
            }

            if (native == null)
            {
                return false;
            }

            return native.Restore();
        }

        public void Close()
        {
        }

        public LocalizedProduct GetProduct(string productCode)
        {
            if (Initialized == false)
            {
                return null;
            }

            LocalizedProduct product = native.GetProduct(productCode);

            return product;
        }

        /// <summary>
        /// The native layer sets the order number to -2 when nothing is pending, and any value
        /// above zero counts as pending.
        /// </summary>
        public bool IsPending()
        {
            Swift.Infra.Trace.Breadcrumb("query pending...(" + pendingProductID + ", " + pendingOrderNo + ")");

            return 0 < pendingOrderNo;
        }


        public void Consume(string productID, long orderNo, string transactionID)
        {
            Crittercism.LeaveBreadcrumb("IAP Try consume: " + productID + "," + orderNo + "," + transactionID);

            native.Consume(productID, orderNo, transactionID);
        }

        public void OnInitialized(string error)
        {
            if (string.IsNullOrEmpty(error) == true)
            {
                Initialized = true;
            }

            if (InitializedCallback != null)
            {
                InitializedCallback(error);
            }
        }

        /// <summary>
        /// Every native purchase result passes through here, whether it is a new purchase, a
        /// restore or an error, so the loading indicator is hidden each time. The third argument is
        /// not forwarded.
        /// </summary>
        public void OnPurchaseFinished(Receipt receipt, string error, string pid)
        {
            NGameProcess.NField.NFunction.NResource.NUI.LoadingIndicator.Hide();

            if (receipt != null && string.IsNullOrEmpty(error) == true)
            {
                // A receipt for a different product than the pending one is only logged; it is
                // still passed on to the game.
                if (pendingProductID != receipt.ProductID)
                {
                    try
                    {
                        Swift.Infra.Trace.Breadcrumb("pending(" + pendingProductID + ", " + pendingOrderNo +
                                     ") != actual(" + receipt.ProductID + ", " + receipt.OrderNo +
                                     ") Error: " + error);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogError(e.ToString());
                        Crittercism.LogHandledException(e);
                    }
                }
            }

            if (PurchaseCallback != null)
            {
                PurchaseCallback(receipt, error);
            }
        }

        /// <summary>
        /// The contract a store implementation must meet. It reports initialization with an error
        /// key or null, and purchases with a receipt or an error key through its two delegates.
        /// </summary>
        public abstract class Native
        {
            public Action<string> InitializedCallback;
            public Action<Receipt, string, string> PurchaseCallback;

            public abstract void Initialize(List<string> procuctIDs);

            public abstract LocalizedProduct GetProduct(string productID);
            public abstract void Purchase(string productID, long orderID);

            public abstract void Consume(string productID, long orderNo, string transactionID);

            public abstract bool Restore();

            public abstract string pendingProductID { get; }
            public abstract long pendingOrderNo { get; }
        }

        private class FailedTransaction
        {
            public string pid;
            public long orderNo;
            public string error;
        }
    }
}
