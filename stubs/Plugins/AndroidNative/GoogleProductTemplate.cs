// Stands in for the Android native plug-in's product details, as the store would describe a product.
public class GoogleProductTemplate
{
    public string SKU;
    // True once the store has sent the details below.
    public bool Initialized;
    public string LocalizedPrice;
    public long PriceAmountMicros;
    public string PriceCurrencyCode;
    public string Title;
    public string Description;
    public string OriginalJson;
}
