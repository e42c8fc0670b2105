// Stands in for the Android native plug-in's in-app billing: a store that is there. Setup succeeds; the
// products the client adds are listed with the title and price of their row in the project's `Purchase`
// sheet (Resources/Table/Purchase.csv beside the program; a product without a row is not listed); a
// purchase is answered cancelled, nothing bought, unless a test's own call has set Paid. A paid
// purchase is owned until it is consumed. The stand-in signs nothing: a purchase's signature is empty.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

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

    /// <summary>
    /// Whether the user pays for a purchase. Only a test's own call sets it; no start option,
    /// setting or file does, so by default every purchase is cancelled and nothing is bought.
    /// </summary>
    public static bool Paid;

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
        IsConnected = true;
        ActionBillingSetupFinished(new BillingResult(ResponseCode.Ok, "Setup successful."));
    }

    /// <summary>
    /// Fills the details of each added product that the sheet lists: title, price and currency.
    /// </summary>
    public void RetrieveProducDetails()
    {
        string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Table", "Purchase.csv");
        string[] lines = File.Exists(path) ? File.ReadAllLines(path) : new string[0];
        string[] columns = 2 < lines.Length ? lines[2].Split(',') : new string[0];
        for (int i = 3; i < lines.Length; i++)
        {
            string[] cells = lines[i].Split(',');
            GoogleProductTemplate product = Inventory.GetProductDetails(Cell(columns, cells, "Code"));
            if (null == product)
            {
                continue;
            }
            long price = long.Parse(Cell(columns, cells, "Price"), CultureInfo.InvariantCulture);
            product.Title = Cell(columns, cells, "Title");
            product.Description = product.Title;
            product.PriceCurrencyCode = Cell(columns, cells, "Currency");
            product.PriceAmountMicros = price * 1000000;
            product.LocalizedPrice = product.PriceCurrencyCode + " " + price.ToString("#,0", CultureInfo.InvariantCulture);
            product.OriginalJson = System.Text.Json.JsonSerializer.Serialize(new Dictionary<string, string>
            {
                { "productId", product.SKU }, { "type", "inapp" }, { "price", product.LocalizedPrice },
                { "price_amount_micros", product.PriceAmountMicros.ToString() }, { "price_currency_code", product.PriceCurrencyCode },
                { "title", product.Title }, { "description", product.Description },
            });
            product.Initialized = true;
        }
        IsInventoryLoaded = true;
        ActionRetrieveProducsFinished(new BillingResult(ResponseCode.Ok, "Inventory loaded: " + Inventory.Products.FindAll(p => p.Initialized).Count + " product(s)"));
    }

    private static string Cell(string[] columns, string[] cells, string column)
    {
        int index = Array.IndexOf(columns, column);
        return 0 <= index && index < cells.Length ? cells[index] : null;
    }

    /// <summary>
    /// The user's purchase of a listed product: cancelled unless Paid, else owned (the payload
    /// kept in its purchase data) and reported bought.
    /// </summary>
    public void Purchase(string sku, string developerPayload)
    {
        GoogleProductTemplate product = Inventory.GetProductDetails(sku);
        if (null == product || false == product.Initialized)
        {
            ActionProductPurchased(new BillingResult(ResponseCode.ProductUnavaliable, "Item unavailable: " + sku));
            return;
        }
        if (Inventory.Purchases.Exists(p => p.SKU == sku))
        {
            ActionProductPurchased(new BillingResult(ResponseCode.ItemAlreadAwned, "Item already owned: " + sku));
            return;
        }
        if (false == Paid)
        {
            ActionProductPurchased(new BillingResult(ResponseCode.UserCancled, "User cancelled: " + sku + " not bought"));
            return;
        }
        GooglePurchaseTemplate purchase = new GooglePurchaseTemplate
        {
            OrderId = "GPA." + Guid.NewGuid().ToString("N"),
            PackageName = UnityEngine.Application.bundleIdentifier,
            SKU = sku,
            Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
            State = PurchaseState.Purchased,
            DeveloperPayload = developerPayload,
            Token = Guid.NewGuid().ToString("N"),
            Signature = string.Empty,
        };
        purchase.OriginalJson = System.Text.Json.JsonSerializer.Serialize(new Dictionary<string, string>
        {
            { "orderId", purchase.OrderId }, { "packageName", purchase.PackageName }, { "productId", sku },
            { "purchaseTime", purchase.Time.ToString() }, { "purchaseState", ((int)purchase.State).ToString() },
            { "developerPayload", developerPayload }, { "purchaseToken", purchase.Token },
        });
        Inventory.Purchases.Add(purchase);
        ActionProductPurchased(new BillingResult(ResponseCode.Ok, "Purchase successful: " + sku, purchase));
    }

    /// <summary>
    /// Uses up an owned purchase of the product, so that it may be bought again.
    /// </summary>
    public void Consume(string sku)
    {
        GooglePurchaseTemplate purchase = Inventory.Purchases.Find(p => p.SKU == sku);
        if (null == purchase)
        {
            ActionProductConsumed(new BillingResult(ResponseCode.ItemNotOwned, "Item not owned: " + sku));
            return;
        }
        Inventory.Purchases.Remove(purchase);
        ActionProductConsumed(new BillingResult(ResponseCode.Ok, "Consumed: " + sku, purchase));
    }
}
