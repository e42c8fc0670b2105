namespace NGameObject.NControl.NTransactionSet.NGoldLeafShop
{
    /// <summary>
    /// Product row of the gold-leaf shop; its price is in gold leaves.
    /// </summary>
    public class GoldLeafShopItem : NItemShop.Item
    {
        public int OriginCost;
    }
}
