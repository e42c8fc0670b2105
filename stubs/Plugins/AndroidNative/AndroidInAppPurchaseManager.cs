// Stands in for the Android native plug-in's in-app billing: no store is here, so setup fails, nothing is owned and nothing is bought.
using System;

public class AndroidInAppPurchaseManager
{
    public enum ResponseCode
    {
        Ok = 0,
        UserCancled = 1,
        BillingError = 3,
        ProductUnavaliable = 4,
        DeveloperError = 5,
        Error = 6,
        ItemAlreadAwned = 7,
        ItemNotOwned = 8,
        RESULT_ERROR = -1000,
        RESULT_SERVICE_UNAVAILABLE = -1001,
        RESULT_BAD_RESPONSE = -1002,
        RESULT_VERIFICATION_FAILED = -1003,
        RESULT_SEND_INTENT_FAILED = -1004,
        RESULT_USER_CANCELED = -1005,
        RESULT_UNKNOWN_PURCHASE_RESPONSE = -1006,
        RESULT_MISSING_TOKEN = -1007,
        RESULT_UNKNOWN_ERROR = -1008,
        RESULT_SUBSCRIPTIONS_NOT_AVAILABLE = -1009,
        RESULT_INVALID_CONSUMPTION = -1010
    }

    public enum PurchaseState { Purchased, Cancelled, Refunded }

    const string NoStore = "Billing service unavailable";

    public static event Action<BillingResult> ActionBillingSetupFinished = delegate { };
    public static event Action<BillingResult> ActionRetrieveProducsFinished = delegate { };
    public static event Action<BillingResult> ActionProductPurchased = delegate { };
    public static event Action<BillingResult> ActionProductConsumed = delegate { };

    public static readonly AndroidInAppPurchaseManager Client = new AndroidInAppPurchaseManager();

    public readonly AndroidInventory Inventory = new AndroidInventory();

    public bool IsConnected { get; private set; }

    public bool IsInventoryLoaded { get; private set; }

    public void AddProduct(string sku)
    {
        Inventory.Products.Add(new GoogleProductTemplate { SKU = sku });
    }

    public void Connect()
    {
        BillingResult result = new BillingResult(ResponseCode.BillingError, NoStore);
        IsConnected = result.IsSuccess;
        ActionBillingSetupFinished(result);
    }

    public void RetrieveProducDetails()
    {
        BillingResult result = new BillingResult(ResponseCode.BillingError, NoStore);
        IsInventoryLoaded = result.IsSuccess;
        ActionRetrieveProducsFinished(result);
    }

    public void Purchase(string sku, string developerPayload)
    {
        ActionProductPurchased(new BillingResult(ResponseCode.BillingError, NoStore + ": " + sku + " not bought"));
    }

    public void Consume(string sku)
    {
        ActionProductConsumed(new BillingResult(ResponseCode.ItemNotOwned, "Item not owned: " + sku));
    }
}
