// Stands in for the Android native plug-in's billing result: a response code, its message and the purchase it is about.
public class BillingResult
{
    public readonly AndroidInAppPurchaseManager.ResponseCode Response;
    public readonly string Message;
    public readonly GooglePurchaseTemplate Purchase;

    public BillingResult(AndroidInAppPurchaseManager.ResponseCode code, string message)
        : this(code, message, null)
    {
    }

    public BillingResult(AndroidInAppPurchaseManager.ResponseCode code, string message, GooglePurchaseTemplate purchase)
    {
        Response = code;
        Message = message;
        Purchase = purchase;
    }

    public bool IsSuccess { get { return Response == AndroidInAppPurchaseManager.ResponseCode.Ok; } }
}
