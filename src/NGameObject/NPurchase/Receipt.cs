namespace NGameObject.NPurchase
{
  /// <summary>
  /// A store purchase kept by the market until the server has verified it; the market writes
  /// and reads these fields in its receipt file.
  /// </summary>
  public class Receipt
  {
    /// <summary>
    /// RestoreType values: a new purchase, or one found again among the store's purchases.
    /// </summary>
    public static class Restore
    {
      public const int None = 0;
      public const int DryRun = 1;
    }

    /// <summary>
    /// The purchase as the Google Play store reported it.
    /// </summary>
    public class AndroidRecipt
    {
      public string orderId;
      public string packageName;
      public string productId;
      public long purchaseTime;
      public int purchaseState;
      public string developerPayload;
      public string purchaseToken;
      public string purchaseData;
      public string dataSignature;
      public string skuDetails;
      public string campaignId;

      public AndroidRecipt()
      {
      }

      public AndroidRecipt(string orderId, string packageName, string productId, long purchaseTime, int purchaseState,
        string developerPayload, string purchaseToken, string purchaseData, string dataSignature, string skuDetails, string campaignId)
      {
        this.orderId = orderId;
        this.packageName = packageName;
        this.productId = productId;
        this.purchaseTime = purchaseTime;
        this.purchaseState = purchaseState;
        this.developerPayload = developerPayload;
        this.purchaseToken = purchaseToken;
        this.purchaseData = purchaseData;
        this.dataSignature = dataSignature;
        this.skuDetails = skuDetails;
        this.campaignId = campaignId;
      }
    }

    public string ProductID;
    public long OrderNo;
    public string TransactionID;
    public int VerifyFailCount;
    public string StoreReceipt;
    public AndroidRecipt android;
    public int RestoreType;

    public Receipt()
    {
    }

    public Receipt(string productID, long orderNo)
    {
      this.ProductID = productID;
      this.OrderNo = orderNo;
    }
  }
}
