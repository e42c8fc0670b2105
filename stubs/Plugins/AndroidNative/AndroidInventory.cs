// Stands in for the Android native plug-in's billing inventory: the products asked for and the purchases owned.
using System.Collections.Generic;

public class AndroidInventory
{
    public readonly List<GoogleProductTemplate> Products = new List<GoogleProductTemplate>();
    public readonly List<GooglePurchaseTemplate> Purchases = new List<GooglePurchaseTemplate>();

    public GoogleProductTemplate GetProductDetails(string sku)
    {
        return Products.Find(p => p.SKU == sku);
    }
}
