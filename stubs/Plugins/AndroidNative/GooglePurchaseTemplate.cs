// Stands in for the Android native plug-in's purchase record, as the store would send one.
public class GooglePurchaseTemplate
{
    public string OrderId;
    public string PackageName;
    public string SKU;
    public long Time;
    public AndroidInAppPurchaseManager.PurchaseState State;
    public string DeveloperPayload;
    public string Token;
    public string OriginalJson;
    public string Signature;
}
