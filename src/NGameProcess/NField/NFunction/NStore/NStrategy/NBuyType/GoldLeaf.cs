namespace NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType
{
    /// <summary>
    /// Products of the ProductList table bought with GoldLeaf.
    /// </summary>
    public class GoldLeaf : IStrategy
    {
        public string Type { get { return "GoldLeaf"; } }

        public BuyType GetBuyType()
        {
            return BuyType.GoldLeaf;
        }
    }
}
